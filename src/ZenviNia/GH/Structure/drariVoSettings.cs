/*
 * Wraps the model settings and the moving-load generation settings as Grasshopper goo so they can
 * travel along component wires. Both wrappers follow one pattern. The parameterless constructor
 * creates a fresh settings object, Duplicate builds a new wrapper around the current Value,
 * IsValid returns true without any check, and text display defers to the settings object's
 * ToString.
 */
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using Grasshopper.Kernel.Data;
using System.IO.Pipes;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class GH_ModelSettings : GH_Goo<StructureAnalysisModel.SGModelSettings>
    {
        public GH_ModelSettings() { Value = new StructureAnalysisModel.SGModelSettings(); }
        internal GH_ModelSettings(StructureAnalysisModel.SGModelSettings r) : base(r) { }
        internal GH_ModelSettings(GH_ModelSettings restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_ModelSettings(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "ModelSettings"; } }
        public override string TypeName { get { return "ModelSettings"; } }
        /// <summary>
        /// Read and Write store and restore nothing but still report success, so the settings value
        /// is never written into a saved document.
        /// </summary>
        public override bool Read(GH_IReader reader) { return true; }
        public override bool Write(GH_IWriter writer) { return true; }
    }

    public class GH_MovingLoadGenSettings : GH_Goo<SGMovingLoadGenerationSettings>
    {
        public GH_MovingLoadGenSettings() { Value = new SGMovingLoadGenerationSettings(); }
        internal GH_MovingLoadGenSettings(SGMovingLoadGenerationSettings r) : base(r) { }
        internal GH_MovingLoadGenSettings(GH_MovingLoadGenSettings restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_MovingLoadGenSettings(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Moving Load Generation Settings"; } }
        public override string TypeName { get { return "MovingLoadSettings"; } }
        /// <summary>
        /// As with the model settings wrapper, persistence does nothing and reports success.
        /// </summary>
        public override bool Read(GH_IReader reader) { return true; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
