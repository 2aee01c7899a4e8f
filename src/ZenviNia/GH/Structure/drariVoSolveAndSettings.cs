/*
 * Grasshopper goo wrappers for the solver task, solver options, result export options and result
 * options used by the analysis components. Each wraps one object, Duplicate builds a new wrapper
 * around the current Value, and IsValid returns true without a check. Only the solver task writes
 * anything when a document is saved, and none of them reads data back.
 */
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.GH.Structure
{
    public class GH_SolverTask : GH_Goo<SGAnalysisTask>
    {
        /// <summary>
        /// Leaves Value unset; every other wrapper in this file creates a new value in its
        /// parameterless constructor.
        /// </summary>
        public GH_SolverTask() : base() { }
        internal GH_SolverTask(SGAnalysisTask r) : base(r) { }
        internal GH_SolverTask(GH_SolverTask restr) : base(restr.Value) { }
        /// <summary>
        /// ToString returns an empty string when Value is null, as on a default-constructed task.
        /// </summary>
        public override string ToString() { return Value == null ? string.Empty : Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_SolverTask(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Solver Options"; } }
        public override string TypeName { get { return "Solver Options"; } }
        public override bool Read(GH_IReader reader) { return true; }
        /// <summary>
        /// Writes the task's text form under a ReferenceData chunk keyed "Solver Options". Read
        /// ignores that chunk, so the text is informational only and the task is not rebuilt when
        /// the document loads.
        /// </summary>
        public override bool Write(GH_IWriter writer) {
            GH_IWriter chunk = writer.CreateChunk("ReferenceData");
            // Going through ToString means a task with no value writes an empty string.
            chunk.SetString("Solver Options", ToString());
            return true;
        }
    }

    public class GH_SolverOptions : GH_Goo<SGSolverOptions>
    {
        /// <summary>
        /// A fresh options object is created here, so ToString can call Value without a null check.
        /// </summary>
        public GH_SolverOptions() { Value = new SGSolverOptions(); }
        internal GH_SolverOptions(SGSolverOptions r) : base(r) { }
        internal GH_SolverOptions(GH_SolverOptions restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_SolverOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SolverOptions"; } }
        public override string TypeName { get { return "SolverOptions"; } }
        /// <summary>
        /// Read and Write persist nothing, here and in the two wrappers below.
        /// </summary>
        public override bool Read(GH_IReader reader) { return true; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
    public class GH_SolveExportOptions : GH_Goo<SGSolveExportOptions>
    {
        public GH_SolveExportOptions() { Value = new SGSolveExportOptions(); }
        internal GH_SolveExportOptions(SGSolveExportOptions r) : base(r) { }
        internal GH_SolveExportOptions(GH_SolveExportOptions restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_SolveExportOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "ResultExportOptions"; } }
        public override string TypeName { get { return "ResultExportOptions"; } }
        public override bool Read(GH_IReader reader) { return true; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
    public class GH_ResultOptions : GH_Goo<SGResultsOptions>
    {
        public GH_ResultOptions() { Value = new SGResultsOptions(); }
        internal GH_ResultOptions(SGResultsOptions r) : base(r) { }
        internal GH_ResultOptions(GH_ResultOptions restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_ResultOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Result Options"; } }
        public override string TypeName { get { return "ResultOptions"; } }
        public override bool Read(GH_IReader reader) { return true; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
