/*
 * Builds a utilisation summary result query from a flattened list of steel member groups. Each
 * group's ID is collected in input order and passed to
 * valroLixUtil.createResultUtilisationSummary, and the result is wrapped in a GH_ResultsExtract
 * output. The component derives directly from GH_Component and tracks no allocations, so nothing
 * is released on ClearData.
 */
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using System;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
    public class drariVoQueryUtilisationSummary : GH_Component
    {
        public drariVoQueryUtilisationSummary()
          : base(valroLix.mPref + "Query" + ggCreateBeam.mLabel + "UtilisationSummary", "ggQuery" + ggCreateBeam.mLabel + "For", "Query " + ggCreateBeam.mLabel + " Element Summary Utilisations", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }

        public override Guid ComponentGuid { get { return new Guid("{2F7CBD29-A409-47B1-BAC2-AC9F8624B04E}"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Elements", "E", "Curve Elements", GH_ParamAccess.list);
            // Flattening merges every branch of the input tree into one list, so a solve produces
            // a single query covering all connected groups.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_SteelMemberGroup> designs = new List<GH_SteelMemberGroup>();
            // When the list cannot be retrieved, no query is created and the output stays empty.
            if (DA.GetDataList(0, designs))
            {
                List<int> iIDs = new List<int>(designs.Count);
                // The IDs follow input order, one per group, and duplicates are kept as they are.
                for (int i = 0; i < designs.Count; i++)
                    iIDs.Add(designs[i].Value.ID);
                GH_ResultsExtract res = new GH_ResultsExtract(valroLixUtil.createResultUtilisationSummary(iIDs));
                DA.SetData(0, res);
            }
        }
        /// <summary>
        /// Only the base component state is serialized.
        /// </summary>
        public override Boolean Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
