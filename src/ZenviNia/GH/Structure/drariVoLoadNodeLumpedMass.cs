/*
 * Creates lumped mass loads on structural nodes for a load case. A translational and a rotational
 * mass vector are read, and either one may be missing. When the chosen mass unit is not Newton,
 * both vectors are divided by that unit's factor, and the rotational vector is then multiplied by
 * the square of the CAD scale. The loads are allocated through valroLixUtil.allocateLumpedMass,
 * either for a node StructList or for a single node. Their IDs go into mExistData and are handed
 * together to valroLixUtil.clearLoads in ClearData.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters.Hints;
using Grasshopper.Kernel.Special;

namespace ZenviNia.GH.Structure
{
    public class drariVoLoadNodeLumpedMass : valroLixComp
    {
        public drariVoLoadNodeLumpedMass()
          : base(valroLix.mPref + "LumpedMassNode", "ggLMN", "Create Lumped Mass Node Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override Guid ComponentGuid { get { return new Guid("{A756BF04-4EAA-4C87-9602-C053E42C06B3}"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Nodes", "N", "Loaded Nodes List or individual nodes", GH_ParamAccess.item);
            pManager.AddVectorParameter("Translational Mass", "M", "Translational Mass Direction and Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Rotational Mass", "R", "Rotational Mass Direction and Magnitude", GH_ParamAccess.item);
            // The default unit is read from the active Rhino document when the inputs are
            // registered: Inches or Feet models get Tonne_BritishMetric, and any other unit system
            // gets Newton.
            Units.Mass uMass = Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem == Rhino.UnitSystem.Inches || Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem == Rhino.UnitSystem.Feet ? Units.Mass.Tonne_BritishMetric : Units.Mass.Newton;
            string[] maStrings = Enum.GetNames(typeof(Units.Mass));
            pManager.AddIntegerParameter("Mass Units", "U", "Mass Units: " + valroLixBasic.summarizeEnum(maStrings), GH_ParamAccess.item, (int)uMass);
            // pManager[4] is the unit parameter that was just added, and it is configured with the
            // enum's names.
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Grasshopper.Kernel.Parameters.Param_Integer, maStrings);
            // Both mass vectors are optional here; the check in SolveInstance requires at least
            // one of them to be valid.
            pManager[2].Optional = pManager[3].Optional = true; 
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Lumped Mass Load", "L", "Lumped Mass", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {    
            IGH_Goo nodes = null;
            GH_LoadCase lcase = null;
            if (DA.GetData(0, ref lcase) && DA.GetData(1, ref nodes))
            {
                // The vectors start as Unset, whose IsValid is false, so an unsupplied input stays
                // invalid and is skipped by every later step.
                Vector3d vForce = Vector3d.Unset, vMoment = Vector3d.Unset;
                DA.GetData(2, ref vForce);
                DA.GetData(3, ref vMoment);
                if (!vForce.IsValid && !vMoment.IsValid)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Force or moment vector should be defined!");
                    return;
                }
                
                // The scale is used only for the rotational vector.
                double dScale = GGRhino.GGRhino.mScaleFromCAD;
                int mass = 0;
                DA.GetData(4, ref mass);

                Units.Mass DMass = Units.Mass.Newton;
                try { DMass = (Units.Mass)mass; }
                catch (Exception) { }
                // Newton is treated as the base unit, so no mass conversion is applied for it.
                if (DMass != Units.Mass.Newton)
                {
                    // The vectors are divided by the factor; for example, a factor of 2 turns
                    // (0,0,10) into (0,0,5). Any vector that is still Unset is left alone.
                    double dFactor = Units.getMassFactor(DMass);
                    if (vForce.IsValid)
                        vForce /= dFactor;
                    if (vMoment.IsValid)
                        vMoment = vMoment / dFactor;
                }
                // The rotational vector is multiplied by the scale twice. With a scale of 0.001,
                // the vector (0,0,1) becomes (0,0,0.000001).
                if (vMoment.IsValid)
                    vMoment = vMoment * dScale * dScale;
                // The nodes input is generic, so the code checks the runtime type and accepts
                // either a GH_List or a GH_Node.
                if (nodes is GH_List)
                {
                    StructList l = (nodes as GH_List).Value as StructList;
                    // If the wrapped value is not a StructList, l is null, and control falls
                    // through to the error after the branches.
                    if (l != null)
                    {
                        // A list whose Type is anything other than Node is rejected before any
                        // load is allocated.
                        if (l.Type != StructListType.Node)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Structural List must comprise of nodes");
                            return;
                        }
                        List<StructLoad> l1 = valroLixUtil.allocateLumpedMass(l, lcase.Value, vForce,vMoment);
                        List<GH_StructLoad> l2 = new List<GH_StructLoad>(l1.Count);
                        for (int i = 0; i < l1.Count; i++)
                        {
                            // Each allocated load ID is recorded so that ClearData can remove it.
                            mExistData.Add(l1[i].ID);
                            l2.Add(new GH_StructLoad(l1[i]));
                        }
                        DA.SetDataList(0, l2);
                        // Returning here means the closing error is reached only when no branch
                        // produced output.
                        return;
                    }
                }
                else if (nodes is GH_Node)
                {
                    List<StructLoad> l1 = valroLixUtil.allocateLumpedMass((nodes as GH_Node).Value, lcase.Value, vForce, vMoment);
                    List<GH_StructLoad> l2 = new List<GH_StructLoad>(l1.Count);
                    for (int i = 0; i < l1.Count; i++)
                    {
                        mExistData.Add(l1[i].ID);
                        l2.Add(new GH_StructLoad(l1[i]));
                    }
                    DA.SetDataList(0, l2);
                    return;
                }

                // This runs when the input is neither a list nor a node, or when it is a GH_List
                // whose value is not a StructList.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a structural node or an list of nodes");

            }
        }

        /// <summary>
        /// The whole ID list is passed in a single call, and then it is emptied.
        /// </summary>
        public override void ClearData()
        {
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
}
