/*
 * Builds a steel design member group from a name, a list of beam elements and optional design
 * parameters and attributes. SolveInstance first checks that the beam curves join into a single
 * curve. It then turns the beam IDs into a comma-separated string and passes it, with the first
 * beam's ID and the inputs, to valroLixUtil.allocateSteelDesign. The new group's ID is recorded in
 * mExistData, and ClearData later releases every recorded group through
 * valroLixUtil.releaseSteelDesign. Any exception thrown during a solve is reported as an error on
 * the component.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SpaceGass;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters.Hints;
using Grasshopper.Kernel.Special;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class drariVoCreateMemberGroup : valroLixCompStructureElement
    {
        public drariVoCreateMemberGroup() : base(valroLix.mPref + "CreateMemberGroup", "ggSDM", "Generate a SpaceGass Design Member Group from a List of Beam Elements") { }
        public override Guid ComponentGuid { get { return new Guid("{A4D08C9E-9919-402B-BC3C-38A0F330BFA2}"); } }

        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Title for Member Group", GH_ParamAccess.item, "");
            pManager.AddGenericParameter("Beams", "B", "List of beams to include in the Design Member Group", GH_ParamAccess.list);
            pManager.AddGenericParameter("Steel Design Parameters", "R", "Restraint Parameters for Member Design", GH_ParamAccess.item);
            pManager.AddGenericParameter("Steel Design Atts", "A", "Attributes assciated with the Design Member Group", GH_ParamAccess.item);
            // Inputs 2 and 3 can be left unconnected; the defaults built in SolveInstance are then
            // passed to the allocation unchanged.
            pManager[2].Optional = pManager[3].Optional = true;
            
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Member Design Group", "DG", "Space Gass Member Design Group", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";
            // No input ever assigns sFace, so the allocation always receives an empty face string.
            string sFace = "";
            List<GH_Beam> beams = new List<GH_Beam>();
            // Both defaults wrap freshly constructed parameter and option objects, so
            // allocateSteelDesign gets a value even when inputs 2 or 3 are absent or GetData
            // fails.
            GH_SteelMemberDesignParams restraints = new GH_SteelMemberDesignParams(new SGSteelMemberGroup.SGSteelMemberDesignParams());
            GH_SteelMemberDesignAtts attributes = new GH_SteelMemberDesignAtts(new SGSteelMemberGroup.SGSteelMemberDesignOptions());
            try
            {
                if (DA.GetData(0, ref sName))
                {
                    string strIds = "";
                    if (DA.GetDataList(1, beams))
                    {
                        // JoinCurves returns one curve per connected chain. Three beams placed end
                        // to end join into one curve and pass, while two beams with a gap between
                        // them give two curves and stop the solve with this error.
                        if (Curve.JoinCurves(beams.Select(x => x.Value.Curve).ToList()).Length > 1)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List of Beams are not Continuous therefore a member group cannot be created");
                            return;
                        }
                            // Keeps input order with no trailing comma; beam IDs 4, 7 and 9 give
                            // "4,7,9".
                            for (int b = 0; b < beams.Count; b++)
                        {
                            GH_Beam beam = beams[b];
                            if (b == 0)
                                strIds += beam.Value.ID.ToString();
                            else
                                strIds += "," + beam.Value.ID.ToString();
                        }

                        DA.GetData(2, ref restraints);

                        DA.GetData(3, ref attributes);
                    }
                    SGSteelMemberGroup steel = valroLixUtil.allocateSteelDesign(beams[0].Value.ID, sName, strIds, sFace, restraints.Value, attributes.Value) as SGSteelMemberGroup;
                    // The ID is recorded so ClearData can release this group before the next solve
                    // or when data is cleared.
                    mExistData.Add(steel.ID);
                    GH_SteelMemberGroup res = new GH_SteelMemberGroup(steel);
                    DA.SetData(0, res);
                }
            }
            catch (Exception e)
            {
                // Exceptions from the join, the ID string or the allocation end up here instead of
                // escaping the solve.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in creating Member Design Group" + e.Message);
            }
        }

        /// <summary>
        /// Each recorded group is released before the list is emptied and base.ClearData runs, so
        /// allocations do not pile up across solves.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseSteelDesign(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Only the base state is serialized; the allocated group IDs are not written.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
