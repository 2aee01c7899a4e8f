/*
 * Creates the same kind of results store as drariVoCreateResultDBSFromFileTXT from a .txt results
 * file, but it has only two inputs and always uses default result options. It runs on the Enabled
 * flag or a button press, checks the path, calls valroLixUtil.setResultDatabase and outputs the
 * wrapped store. It shares its name and nickname with that component, so only its ComponentGuid
 * tells the two apart when a file is loaded. Errors are reported on the component and leave the
 * output empty.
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
    public class drariVoCreateResultDBSFromFileTXTSS_OBSOLETE : valroLixButtonComponentNonSolve
    {
        public drariVoCreateResultDBSFromFileTXTSS_OBSOLETE()
          : base(valroLix.mPref + "CreateResultDBFromFileTxt", "ggRST", "This component will create and Store a Database of SpaceGass Results which can be queried. You can have mulitple databases on the Canvas",
          valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        /// <summary>
        /// Hidden exposure keeps it off the toolbar, while definitions that already hold it can
        /// still load it through its GUID.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        public override string getButtonText()
        {
            return "Import Results";
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Results File", "M", "Path to Results file already Run (file name should end with .txt)", GH_ParamAccess.item);
            // Enabled is input 1 here, so SolveInstance reads index 1 rather than the index 2 used
            // by the newer component.
            pManager.AddBooleanParameter("Enabled", "E", "Overrides the Run Button to provide continuous result reading", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results DB", "R", "Results DB", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool enabled = false;
            // With the default of false, the button alone triggers a run unless Enabled is wired
            // to true.
            DA.GetData(1, ref enabled);
            if (enabled || ButtonActivate())
            {
                try
                {
                    string path = "";
                    if (DA.GetData(0, ref path))
                    {
                        // The extension test is case-insensitive, and the existence check below
                        // also catches empty and whitespace paths.
                        if (!string.IsNullOrEmpty(path.TrimEnd()) && !path.ToLower().EndsWith(".txt"))
                            throw new Exception("XXX Result File extension should be .txt");
                        if (!File.Exists(path))
                            throw new Exception("XXX Result File does not exist");
                        // There is no options input, so a new SGResultsOptions with its default
                        // settings is passed every time.
                        SGResultsStore results = valroLixUtil.setResultDatabase(path, new SGResultsOptions());
                        DA.SetData(0, new GH_ResultDBStore(results));
                    }
                }
                catch (Exception e)
                {
                    // When the read fails, no store is placed on output 0, so downstream query
                    // components get nothing.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in Reading Result File. contact support@vendor.example "
                        + e.Message);
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// This id differs from the newer component's id, which is how saved files keep the two
        /// apart despite their shared names.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{ACE785DF-632D-47A7-B2A2-230F97E779F1}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
