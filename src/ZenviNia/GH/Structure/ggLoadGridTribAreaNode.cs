/*
 * Two Grasshopper components turn the beam elements of a structural grid into tributary-area
 * loads. The first reads load cases, beams, a maximum face edge count, load-intensity breps, a
 * pressure unit, two mapping planes, an optional direction and a projected-area flag. It wraps
 * each brep as a TribLoadByBrep and hands everything to valroLixUtil.tribAreaLoads, which returns
 * loads and also fills the area and perimeter lists it is given. The second takes one load case
 * and a constant pressure and calls valroLixUtil.tribAreaLoadsTwoWay. Both record the ID of every
 * load they output in mExistData, so ClearData can remove those loads through
 * valroLixUtil.clearLoads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Utility;
using Rhino.Geometry;
using Models = ZenviNia.Structure.Models;
using StructLoads = ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component whose load intensity comes from brep surfaces rather than a single number; hidden
    /// exposure keeps it off the toolbar while still letting Grasshopper create it by its GUID.
    /// </summary>
    public class ggLoadGridTribAreaNode : valroLixComp
    {
        public ggLoadGridTribAreaNode( ) : base(valroLix.mPref + "LoadNetworkTribArea", "ggTAL", "Create Tributory Area Loads for structure grid", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCases", "C", "Load cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Elements", "E", "Linear Elements in Grid Network", GH_ParamAccess.list);
            // Flattening merges every branch of the elements tree into one list, so a single
            // solution sees the whole grid at once.
            pManager[1].DataMapping = GH_DataMapping.Flatten;
            pManager.AddIntegerParameter("FaceEdgeCountMax", "FEM", "Maximum edges acceptable per face, else edges are considered perimeter", GH_ParamAccess.item, 10);
            pManager.AddBrepParameter("Breps Representing Load Intensity Mapping", "B", "Brep Surfaces defining load intensity", GH_ParamAccess.list);

            // The persistent value 1 is the default integer index into Units.Stress, and
            // setIntParameterWithEnum attaches the enum names to the parameter.
            ParameterPressure param = new ParameterPressure();
            param.SetPersistentData(1);
            valroLixBasic.setIntParameterWithEnum(param, System.Enum.GetNames(typeof(Units.Stress)));
            pManager.AddParameter(param, "Pressure Unit", "U", "Pressure Unit", GH_ParamAccess.item);

            pManager.AddPlaneParameter("Structure Reference Plane", "S", "Structure Reference/Mapping Plane", GH_ParamAccess.item, Plane.WorldXY);
            pManager.AddPlaneParameter("Loading Reference Plane", "L", "Loading Reference/Mapping Plane", GH_ParamAccess.item, Plane.WorldXY);
            pManager.AddVectorParameter("Optional Vector Load Direction", "V", "Vector defining load direction, orthogonal to local plane if not provided", GH_ParamAccess.item);
            // Marks FaceEdgeCountMax (index 2) and the direction vector (index 7) optional; it has
            // to run after index 7 exists, which is why it sits after the vector and before the
            // projected-area flag is added.
            pManager[2].Optional = pManager[7].Optional = true;
            pManager.AddBooleanParameter("Projected Area", "PA", "Projected area orthogonal to load direction", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Loads", "L", "Loads", GH_ParamAccess.list);
            pManager.AddNumberParameter("Computed Tributary Areas", "A", "Computed Tributary Area", GH_ParamAccess.list);
            pManager.Register_CurveParam("Computed Tributary Area Perimeters", "P", "Computed Tributary Area Perimeters", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List< GH_LoadCase> lc = new List<GH_LoadCase>();
            List<GH_Beam> elements = new List<GH_Beam>();
            // Load cases and elements are both required; a missing list ends the solution with no
            // output.
            if (!DA.GetDataList(0, lc) || !DA.GetDataList(1, elements) )
                return;

            int iMaxEdge = 10;
            // The local default of 10 matches the parameter default, so the value stays the same
            // if GetData fails.
            DA.GetData(2, ref iMaxEdge);

            List<GH_Brep> breps = new List<GH_Brep>();
            // The brep list is required as well, so without it no loads, areas or perimeters are
            // produced.
            if (!DA.GetDataList(3, breps))
                return;

            int iunit = 0;
            DA.GetData(4, ref iunit);
            Units.Stress unit = Units.Stress.kPa;
            try { unit = (Units.Stress)iunit; }
            catch (Exception) { }
            double dFactor = 1;
            // Units.Stress.None leaves dFactor at 1 so values pass through unconverted; any other
            // unit uses the reciprocal of its factor, for example a factor of 1000 gives dFactor
            // 0.001.
            if (unit != Units.Stress.None)
                dFactor = 1 / Units.GetPressureUnitFactor(unit);

            GH_Plane struPln = null, loadPln = null;
            DA.GetData(5, ref struPln);
            DA.GetData(6, ref loadPln);

            // Unset is passed on when no direction is connected; the input description says the
            // load then acts orthogonal to the local plane.
            Vector3d v = Vector3d.Unset;
            GH_Vector gv = null;
            if (DA.GetData(7, ref gv))
                v = gv.Value;
            GH_Boolean projectedArea = new GH_Boolean(false);
            DA.GetData(8, ref projectedArea);
            // Null goo values are skipped here and for load cases below, so the lists passed on
            // can be shorter than the inputs.
            List<ZenviNia.Structure.Elements.IStructBeam> beams = new List<ZenviNia.Structure.Elements.IStructBeam>(elements.Count);
            for (int i = 0; i < elements.Count; i++)
                if (elements[i].Value != null)
                    beams.Add(elements[i].Value);

            List<StructLoads.StructLoadCase> lcs = new List<StructLoads.StructLoadCase>(lc.Count);
            for (int i = 0; i < lc.Count; i++)
                if (lc[i].Value != null)
                    lcs.Add(lc[i].Value);

            List<Models.TribLoadDefinition> tlux = new List<Models.TribLoadDefinition>();
            foreach (GH_Brep gb in breps)
                if (gb.Value != null)
                    tlux.Add(new Models.TribLoadByBrep(gb.Value, struPln.Value, loadPln.Value));
            List<Curve> tdlCurves = new List<Curve>();
            List<double> areas = new List<double>();
            // tribAreaLoads returns the loads and fills areas and tdlCurves in place, so both
            // lists must be created empty beforehand and are only read after this call.
            List<StructLoads.StructLoad> loads = valroLixUtil.tribAreaLoads(beams, tlux, lcs, iMaxEdge, dFactor, v, projectedArea.Value, areas, tdlCurves, 0.0001);
            int count = loads.Count;
            List<GH_StructLoad> temp = new List<GH_StructLoad>(count);
            for (int i = 0; i < count; i++)
            {
                StructLoads.StructLoad l = loads[i];
                temp.Add(new GH_StructLoad(l));
                // Each load ID is kept so ClearData can remove this solution's loads before the
                // next one.
                mExistData.Add(l.ID);
            }
            DA.SetDataList(0, temp);
            List<GH_Curve> crvs = new List<GH_Curve>(tdlCurves.Count);
            // This loop starts at index 0, so every perimeter curve is output. Null curves
            // are kept as null entries so the remaining items keep their positions.
            for (int i = 0; i < tdlCurves.Count; i++)
            {
                Curve c = tdlCurves[i];
                if (c == null)
                    crvs.Add(null);
                else
                    crvs.Add(new GH_Curve(c));
            }
            // The output index, not the call order, decides where each list goes, so perimeters at
            // index 2 can be set before areas at index 1.
            DA.SetDataList(2, crvs);
            DA.SetDataList(1, areas);
        }
        public override System.Guid ComponentGuid => new Guid("{de095069-9560-43a9-9d41-9e7db1b17ed2}");
        /// <summary>
        /// clearLoads must see the recorded IDs before mExistData is emptied; base.ClearData runs
        /// last.
        /// </summary>
        public override void ClearData()
        {
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Two-way grid variant driven by one constant pressure and a single load case instead of brep
    /// intensity mapping.
    /// </summary>
    public class ggLoadGridTribAreaNodeTwoWay : valroLixComp
    {
        public ggLoadGridTribAreaNodeTwoWay( ) : base(valroLix.mPref + "LoadNetworkTribAreaTwoWay", "ggTALPTW", "Create Tributary Area Loads for 2 way structure grid by constant Pressure.  Early version so check results carefully, only handles faces with 4 edges at this stage", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.quinary;
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Elements", "E", "Linear Elements in Grid Network", GH_ParamAccess.list);
            pManager.AddNumberParameter("Pressure", "P", "Pressure defining load intensity", GH_ParamAccess.item);
            string[] units = System.Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Pressure Unit", "U", "Pressure Unit", GH_ParamAccess.item, 1);
            // The cast relies on index 3 being the integer parameter added just above; the enum
            // names give its default 1 a readable label.
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer, units);
            
            pManager.AddVectorParameter("Vector Load Direction", "V", "Vector defining load direction, orthogonal to local plane if not provided", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Loads", "L", "Loads", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCase lc = null;
            List<GH_Beam> beams = new List<GH_Beam>();
            if (!DA.GetData(0, ref lc) || !DA.GetDataList(1, beams) )
                return;
            // Fewer than four elements stops the solution with an error listing the element IDs;
            // three beams give "Insufficient elements (3) " followed by their three IDs.
            if (beams.Count < 4)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insufficient elements (" + beams.Count.ToString() + ") " + string.Join(", ", beams.Select(x => x.Value.ID)));
                return;
            }

            int iunit = 0;
            double pressure = 0;
            // Pressure is required; without it nothing is output.
            if (!DA.GetData(2, ref pressure))
                return;
            DA.GetData(3, ref iunit);

            Units.Stress unit = Units.Stress.kPa;
            try { unit = (Units.Stress)iunit; }
            catch (Exception) { }
            double dFactor = 1;
            if (unit != Units.Stress.None)
                dFactor = 1 / Units.GetPressureUnitFactor(unit);
            
            // With no vector connected the direction defaults to the world Z axis here, whereas
            // the brep-based component passes Unset.
            Vector3d vec = Vector3d.ZAxis;
            GH_Vector gv = null;
            if (DA.GetData(4, ref gv))
                vec = gv.Value;
            // OfType drops null element values before the call; the pressure is converted first,
            // so 5 with a dFactor of 0.001 is passed as 0.005.
            List<StructLoads.StructLoad> loads = valroLixUtil.tribAreaLoadsTwoWay(beams.Select(x => x.Value).OfType<ZenviNia.Structure.Elements.IStructBeam>().ToList(), pressure * dFactor, lc.Value, vec, 0.0001);
            List<GH_StructLoad> results = loads.ConvertAll(new Converter<StructLoads.StructLoad, GH_StructLoad>(x => new GH_StructLoad(x)));
            // The IDs are stored for ClearData, as in the first component.
            mExistData.AddRange(loads.Select(x => x.ID));
            DA.SetDataList(0, results);
        }
        public override Guid ComponentGuid => new Guid("d81a35ae-741f-49de-882a-cee18a55344f");
        /// <summary>
        /// Removes the loads from the last solution before clearing the ID list and the base data.
        /// </summary>
        public override void ClearData()
        {
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
