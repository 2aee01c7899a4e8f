/*
 * Builds a queryable results store from an exported .txt results file and passes it downstream as
 * one item. Each solve reads the Enabled flag first. Only when that flag is true, or the base
 * class's button reports activation, does it read the path, check the extension and that the file
 * exists, read the optional import options, and hand both to valroLixUtil.setResultDatabase. The
 * returned SGResultsStore is wrapped in GH_ResultDBStore on output 0, which drariVoQueryResultDB
 * takes as its input 0. An exception anywhere becomes an error message on the component and leaves
 * the output unset.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using System.Drawing;
using Rhino.Geometry;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.Karamba;
using ZenviNia.Structure.Results;
using ZenviNia.Forms;
using Rhino.Display;
using Rhino;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System.IO;

namespace ZenviNia.GH.Structure
{
    public class drariVoCreateResultDBSFromFileTXT : valroLixButtonComponentNonSolve
    {
        public drariVoCreateResultDBSFromFileTXT()
          : base(valroLix.mPref + "CreateResultDBFromFileTxt", "ggRST", "This component will create and Store a Database of SpaceGass Results which can be queried. You can have mulitple databases on the Canvas",
          valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        /// <summary>
        /// Caption for the base component's button; pressing it is what ButtonActivate reports in
        /// SolveInstance.
        /// </summary>
        public override string getButtonText()
        {
            return "Import Results";
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Results File", "M", "Path to Results file already Run (file name should end with .txt)", GH_ParamAccess.item);
            pManager.AddGenericParameter("Import Options", "O", "Import Options", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Enabled", "E", "Overrides the Run Button to provide continuous result reading", GH_ParamAccess.item, false);
            // Only the import options may be left unwired, and SolveInstance falls back to default
            // options for them.
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results DB", "R", "Results DB", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool enabled = false;
            // The return value is ignored because Enabled has a default of false, so enabled is
            // false unless a true value is read.
            DA.GetData(2, ref enabled);
            if (enabled || ButtonActivate())
            {
                try
                {
                    string path = "";
                    if (DA.GetData(0, ref path))
                    {
                        // A path of only spaces passes this check but then fails File.Exists, so a
                        // blank path still ends in an error. For example, "Run1.TXT" is lowercased
                        // to "run1.txt" and passes.
                        if (!string.IsNullOrEmpty(path.TrimEnd()) && !path.ToLower().EndsWith(".txt"))
                            throw new Exception("XXX Result File extension should be .txt");
                        if (!File.Exists(path))
                            throw new Exception("XXX Result File does not exist");
                        // Starts from a default wrapper so that an unwired input 1 still has a
                        // Value to pass to setResultDatabase.
                        GH_ResultOptions resultOptions = new GH_ResultOptions();
                        DA.GetData(1, ref resultOptions);
                        SGResultsStore results = valroLixUtil.setResultDatabase(path, resultOptions.Value);
                        DA.SetData(0, new GH_ResultDBStore(results));
                    }
                }
                catch (Exception e)
                {
                    // The exception text is appended to a fixed prefix so the cause shows on the
                    // component; output 0 is not written in this case.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in Reading Result File. contact support@vendor.example "
                        + e.Message);
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Only forwards to the base serializer; the component stores nothing of its own.
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper matches saved components by this id, so it must stay fixed for existing
        /// definitions to reopen with this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{3CED0D2D-2C4B-45D7-AE8C-0C85EB96A7AD}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
