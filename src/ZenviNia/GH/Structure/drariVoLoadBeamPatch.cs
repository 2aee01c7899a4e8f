/*
 * Turns a load case, one beam element or an element list, and start and end load vectors into
 * curve-element patch loads. RegisterInputParams sets nine inputs by position, and SolveInstance
 * reads them back by those same indices, so the two must change together. Each position becomes
 * either a length in model units or a fraction of the member. The vectors are scaled by the chosen
 * force-per-length unit, and valroLixUtil.allocateLoadBeamUDL builds the loads. Every created load
 * ID is kept in mExistData, so ClearData can delete those loads again before the next solve.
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
    public class drariVoLoadBeamPatch : valroLixComp
    {
        public drariVoLoadBeamPatch()
          : base(valroLix.mPref + "LoadCrvPatch", "ggCP", "Create Patch Loads for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        /// <summary>
        /// Quinary places the component in the fifth group of its subcategory panel; the other load
        /// components here use the same icon.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddIntegerParameter("SubLoad", "S", "SubLoad", GH_ParamAccess.item, 1);
            // The axis reference is an integer parameter whose persistent value 0 is its default.
            // It is given the AxisReference names through setIntParameterWithEnum, and
            // SolveInstance casts the integer back to AxisReference.
            ParamAxisReference axisRef = new ParamAxisReference();
            axisRef.SetPersistentData(0);
            string[] axisOptions = Enum.GetNames(typeof(ZenviNia.Structure.StructLoads.AxisReference));
            valroLixBasic.setIntParameterWithEnum(axisRef, axisOptions);
            pManager.AddParameter(axisRef, "Axis Reference", "R", "Axis Reference " + valroLixBasic.summarizeEnum(axisOptions), GH_ParamAccess.item);
            // The sign of Pos1 and Pos2 picks their meaning: negative is a fraction of the member
            // and positive is a distance. The defaults 0 and -1 cover the whole member
            // proportionally.
            pManager.AddNumberParameter("Pos1", "A", "Position 1, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, 0.0);
            pManager.AddVectorParameter("Load1", "L", "Loading Vector at position 1", GH_ParamAccess.item);
            pManager.AddNumberParameter("Pos2", "B", "Position 2, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, -1.0);
            pManager.AddVectorParameter("Load2", "L", "Loading Vector at position 2, defaults to load at 1", GH_ParamAccess.item);
            // Only Load2 is optional; when it is empty, SolveInstance reuses Load1.
            pManager[7].Optional = true;
            // The unit input keeps N_mm as persistent integer data, so an unconnected input still
            // reads as N_mm in SolveInstance and takes the library factor.
            ParameterForcePerLength fpl = new ParameterForcePerLength();
            fpl.SetPersistentData(new GH_Integer((int)Units.ForcePerLength.N_mm));
            valroLixBasic.setIntParameterWithEnum(fpl, Enum.GetNames(typeof(Units.ForcePerLength)));
            pManager.AddParameter(fpl, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Curve Element Patch Loads", "L", "Curve Element Patch Loads", GH_ParamAccess.list); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase ghlc = null;
            // Both the load case and the element input are required; without either one, the solve
            // ends with no output and no message.
            if (DA.GetData(0, ref ghlc) && DA.GetData(1, ref goo))
            {
                double projectionStart = 0, projectionhEnd = -1;
                int subLoad = 1;
                int axIntRef = 0;
                DA.GetData(2, ref subLoad);
                // Sub load numbers start at 1; zero or a negative number stops the solve with an
                // error before any load is made.
                if (subLoad < 1)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "SubLoad needs to be 1 or larger");
                    return;
                }
                AxisReference axisRef = AxisReference.Global;
                if (DA.GetData(3, ref axIntRef))
                {
                    try { axisRef = (AxisReference)axIntRef; }
                    catch (Exception) { }
                }
                // All later reads are nested under this check and the Load1 check, so a missing
                // start position or start vector produces nothing.
                if (DA.GetData(4, ref projectionStart))
                {
                    DA.GetData(6, ref projectionhEnd);
                    Vector3d st = new Vector3d();
                    if (DA.GetData(5, ref st))
                    {
                        // Vector3d is a value type, so loadEnd starts as a copy of st; an empty
                        // Load2 leaves the patch uniform at Load1.
                        Vector3d loadEnd = st;
                        DA.GetData(7, ref loadEnd);
                        int niUnitsArg = 8;
                        Units.ForcePerLength fpl = Units.ForcePerLength.N_mm;
                        double forceFactor = 1.0;
                        // The post-increment reads index 8, the Load Units input.
                        if (DA.GetData(niUnitsArg++, ref axIntRef))
                        {
                            try { fpl = (Units.ForcePerLength)axIntRef; }
                            catch (Exception) { }
                            // N/m is left at factor 1.0 and every other unit takes the library
                            // factor, which multiplies the vectors below.
                            if (fpl != Units.ForcePerLength.N_m)
                                forceFactor = Units.getForcePerLengthUnitFactor(fpl);
                        }
                        // A GH_List whose Value is not a StructList skips this block and falls
                        // through to the GH_Beam test, which then reports the type error.
                        if (goo is GH_List)
                        {
                            StructList list = (goo as GH_List).Value as StructList;
                            if(list!=null)
                            {
                                if (list.Type != StructListType.Element)
                                {
                                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                                    return;
                                }
                                // The proportional flag is true when Pos2 is zero or negative, and
                                // Pos1 is read the same way. Positive positions are multiplied by
                                // mScaleFromCAD, and negative ones are negated. Example: Pos1
                                // -0.25 and Pos2 -1 pass 0.25 and 1 with the flag true. Pos1 500
                                // and Pos2 2000 pass 500·mScaleFromCAD and 2000·mScaleFromCAD with
                                // the flag false.
                                List<StructLoad> loads = valroLixUtil.allocateLoadBeamUDL(list as StructList, ghlc.Value, axisRef, subLoad
                                        , projectionhEnd <= 0, projectionStart > 0 ? mScaleFromCAD * projectionStart: -projectionStart
                                        , projectionhEnd > 0 ? mScaleFromCAD * projectionhEnd : -projectionhEnd, st * forceFactor, loadEnd * forceFactor);
                                // The IDs are recorded so that ClearData can delete exactly these
                                // loads when the component recomputes.
                                mExistData.AddRange(loads.ConvertAll<int>(x => x.ID));
                                DA.SetDataList(0, loads.ConvertAll<GH_StructLoad>(x => new GH_StructLoad(x)));
                                return;
                            }
                        }
                        // A single valid element yields one load, which is output through SetData.
                        GH_Beam etgh = goo as GH_Beam;
                        if (etgh != null && etgh.IsValid)
                        {
                            StructLoad sl = valroLixUtil.allocateLoadBeamUDL(etgh.Value, ghlc.Value, axisRef, subLoad
                                        ,projectionhEnd <= 0, projectionStart > 0 ? mScaleFromCAD * projectionStart : -projectionStart
                                        ,projectionhEnd > 0 ? mScaleFromCAD * projectionhEnd : -projectionhEnd, st * forceFactor, loadEnd * forceFactor);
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
        }
        public override void ClearData()
        {
            // The loads are removed while mExistData still holds their IDs; clearing the list
            // first would leave the loads behind.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{1B562D68-922B-44F2-A0CD-1B71BFF1FC05}"); } }

    }
}
