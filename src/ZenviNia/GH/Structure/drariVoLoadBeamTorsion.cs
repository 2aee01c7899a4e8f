/*
 * Creates distributed torsion loads, given as moment per unit length at a start and an end
 * position, on one beam element or on each element in an element list. SolveInstance reads the
 * positions and both torsion values and divides the torsion by the selected moment-per-length unit
 * factor. It then passes everything to valroLixUtil.allocateLoadBeamTorsion with an
 * SGLoadAttributes that carries only the sub load number. The returned load IDs are stored in
 * mExistData so that ClearData can remove those loads.
 */
using Grasshopper.Kernel;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure;
using Grasshopper.Kernel.Special;
using ZenviNia.Structure.Elements;
using static ZenviNia.GGRhino.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class drariVoLoadBeamTorsion : valroLixComp
    {
        public drariVoLoadBeamTorsion()
          : base(valroLix.mPref + "LoadCrvTorsion", "ggCT", "Create Patch Torsion Loads for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }

        /// <summary>
        /// The eight inputs are read by these indices in SolveInstance: LoadCase 0 through Load
        /// Units 7.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddIntegerParameter("SubLoad", "S", "SubLoad", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Pos St", "A", "Position 1, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, 0.0);
            // Neither torsion input has a default or is marked optional, and SolveInstance needs
            // both.
            pManager.AddNumberParameter("Torsion St", "L1", "Torsion at start position. Moment per Unit Length", GH_ParamAccess.item);
            pManager.AddNumberParameter("Pos End", "B", "Position 2, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, -1.0);
            pManager.AddNumberParameter("Torsion End", "L2", "Torsion at end position. Moment per Unit Length", GH_ParamAccess.item);
            // The default unit is k_ft_m when the active document uses Inches or Feet and kN_m
            // otherwise.
            Units.MomentPerLength mpl = Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem == Rhino.UnitSystem.Inches || Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem == Rhino.UnitSystem.Feet ? Units.MomentPerLength.k_ft_m : Units.MomentPerLength.kN_m;
            string[] mplc = Enum.GetNames(typeof(Units.MomentPerLength));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + valroLixBasic.summarizeEnum(mplc), GH_ParamAccess.item, (int)mpl);
            // pManager[7] is the Load Units input registered just above.
            valroLixBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, mplc);

        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Curve Loads", "L", "Curve Element Torsion Loads", GH_ParamAccess.list); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase ghlc = null;
            if (DA.GetData(0, ref ghlc) && DA.GetData(1, ref goo))
            {
                double projectionStart = 0, projectionhEnd = -1;
                int subLoad = 1;
                DA.GetData(2, ref subLoad);
                DA.GetData(3, ref projectionStart);
                DA.GetData(5, ref projectionhEnd);
                double start = 0, end = 0;
                // If either torsion value is missing, the solve ends without output or message.
                if (DA.GetData(4, ref start) && DA.GetData(6, ref end))
                {
                    Units.MomentPerLength fpl = Units.MomentPerLength.kN_m;
                    double momentFactor = 1.0;
                    int axIntRef = 0;
                    // N_m keeps a factor of 1.0, and other units take the library factor. The
                    // torsion values are divided by it, while the patch component multiplies its
                    // vectors instead.
                    if (DA.GetData(7, ref axIntRef))
                    {
                        try { fpl = (Units.MomentPerLength)axIntRef; }
                        catch (Exception) { }
                        if (fpl != Units.MomentPerLength.N_m)
                            momentFactor = Units.getMomentPerLengthUnitFactor(fpl);
                    }
                    // Only the sub load number travels in the attributes; the positions and
                    // torsion go as separate arguments.
                    SGLoadAttributes attribs = new SGLoadAttributes() { SubLoad = subLoad };
                    if (goo is GH_List)
                    {
                        StructList list = (goo as GH_List).Value as StructList;
                        if (list != null)
                        {
                            if (list.Type != StructListType.Element)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                                return;
                            }
                            // Proportional mode follows Pos End alone: zero or negative means
                            // fractions. Negative positions become their absolute value, and
                            // positive ones are multiplied by mScaleFromCAD. Example: the defaults
                            // Pos St 0 and Pos End -1 give 0 and 1 with the flag true, which spans
                            // the whole member.
                            List<StructLoad> loads = valroLixUtil.allocateLoadBeamTorsion(list as StructList, ghlc.Value
                                    , projectionhEnd <= 0
                                    , projectionStart > 0 ? mScaleFromCAD * projectionStart : Math.Abs(projectionStart)
                                    , projectionhEnd > 0 ? mScaleFromCAD * projectionhEnd : Math.Abs(projectionhEnd)
                                    , start / momentFactor, end / momentFactor, attribs);
                            mExistData.AddRange(loads.ConvertAll<int>(x => x.ID));
                            DA.SetDataList(0, loads.ConvertAll<GH_StructLoad>(x => new GH_StructLoad(x)));
                            return;
                        }
                    }
                    // A GH_List without a StructList also reaches this test and fails it, so it
                    // gets the type error.
                    GH_Beam etgh = goo as GH_Beam;
                    if (etgh != null && etgh.IsValid)
                    {
                        StructLoad sl = valroLixUtil.allocateLoadBeamTorsion(etgh.Value, ghlc.Value
                                , projectionhEnd <= 0
                                , projectionStart > 0 ? mScaleFromCAD * projectionStart : Math.Abs(projectionStart)
                                , projectionhEnd > 0 ? mScaleFromCAD * projectionhEnd : Math.Abs(projectionhEnd)
                                , start / momentFactor, end / momentFactor, attribs);
                        GH_StructLoad ld = new GH_StructLoad(sl);
                        mExistData.Add(sl.ID);
                        DA.SetData(0, ld);
                        return;
                    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        public override void ClearData()
        {
            // The loads are cleared using the recorded IDs before the ID list itself is emptied.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{C07781E6-F810-436A-9CCA-15FDF2318156}"); } }

    }
}
