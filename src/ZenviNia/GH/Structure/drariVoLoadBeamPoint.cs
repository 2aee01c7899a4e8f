/*
 * Builds concentrated force and moment loads at one position along a single beam element or along
 * every element of an element list. Eleven inputs are registered by index, and SolveInstance reads
 * them back by the same indices. The force and moment vectors are divided by the chosen force-unit
 * factor, and the position becomes a length or a fraction. The repetition settings travel in an
 * SGLoadBeamPointAttributes object to valroLixUtil.allocateLoadBeamPoint. Created load IDs go into
 * mExistData, which ClearData uses to delete the loads again.
 */
using Grasshopper.Kernel;
using System;
using System.Drawing;
using System.Collections.Generic;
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
    public class drariVoLoadBeamPoint : valroLixComp
    {
        public drariVoLoadBeamPoint() : base(valroLix.mPref + "LoadCrvPoint", "ggCLP", "Create Point Loads for Curve Elements", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddIntegerParameter("SubLoad", "S", "SubLoad", GH_ParamAccess.item, 1);
            // This value is passed unchanged to allocateLoadBeamPoint to choose local or global
            // axes.
            pManager.AddBooleanParameter("Local Axis", "A", "Default is False representing Global Axis, if True concentrated loads will be based on Local Axis", GH_ParamAccess.item, false);
            // The default of -0.5 is read as a proportional position at the member midpoint.
            pManager.AddNumberParameter("Position", "P", "Position, -ve propotional, +ve distance rhino document units", GH_ParamAccess.item, -0.5);
            pManager.AddVectorParameter("Load Vector", "L", "Load Direction and Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Moment Vector", "M", "Moment Direction and Magnitude", GH_ParamAccess.item);
            // The last three numeric inputs are not interpreted here and go into the attributes
            // object as entered. Load Pos Increment does not get the mScaleFromCAD scaling that is
            // applied to Position.
            pManager.AddIntegerParameter("Num Loads", "A", "Number # of loads per member to be generated", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Sub Load Increment", "NI", "Sub load number increment", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Load Pos Increment", "PI", "Load position increment -ve propotional, +ve distance rhino document units. Needs to be consistant with Position value type", GH_ParamAccess.item, 0);
            // The default unit is k when the active Rhino document uses Inches or Feet and N
            // otherwise. It is fixed when the inputs are registered.
            Units.Force f = Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem == Rhino.UnitSystem.Inches || Rhino.RhinoDoc.ActiveDoc.ModelUnitSystem == Rhino.UnitSystem.Feet ? Units.Force.k : Units.Force.N;
            string[] fc = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit: " + valroLixBasic.summarizeEnum(fc), GH_ParamAccess.item, (int)f);
            // pManager[10] is the Load Units input just added, counting from LoadCase at index 0.
            valroLixBasic.setIntParameterWithEnum(pManager[10] as Param_Integer, fc);
            // Force and moment are each optional, but SolveInstance needs at least one of them.
            pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Beam Load", "L", "Beam Load", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase ghlc = null;
            if (DA.GetData(0, ref ghlc) && DA.GetData(1, ref goo))
            {
                double position = 0;
                int subLoad = 1;
                bool localAxis = false;
                DA.GetData(2, ref subLoad);
                if (subLoad < 1)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "SubLoad needs to be 1 or larger");
                    return;
                }
                DA.GetData(3, ref localAxis);
                DA.GetData(4, ref position);
                // Unset vectors are invalid, so a vector stays invalid when its optional input has
                // no data. Only when both are missing does the solve stop with a warning.
                Vector3d force = Vector3d.Unset, moment = Vector3d.Unset;
                DA.GetData(5, ref force);
                DA.GetData(6, ref moment);
                if (!force.IsValid && !moment.IsValid)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Force or moment vector should be defined!");
                    return;
                }

                // These local defaults are overwritten by the inputs' own persistent defaults of 0
                // loads, increment 1 and position increment 0 whenever those inputs are left
                // unconnected.
                int numLoads = 1, subIncremnt = 0;
                double loadIncrement = 0;
                DA.GetData(7, ref numLoads);
                DA.GetData(8, ref subIncremnt);
                DA.GetData(9, ref loadIncrement);
                SGLoadBeamPointAttributes attribs = new SGLoadBeamPointAttributes() { SubLoad = subLoad
                    , NumberLoadsToBeGenerated = numLoads
                    , SubLoadIncrementNumber = subIncremnt
                    , LoadPositionIncrement = loadIncrement };
                int axIntRef = 0;
                Units.Force fc = Units.Force.N;
                if (DA.GetData(10, ref axIntRef))
                {
                    // An integer that reads as a Units.Force replaces N; with no unit data, N
                    // stays in use.
                    try { fc = (Units.Force)axIntRef; }
                    catch (Exception) { }
                }
                double forceFactor = 1.0, lengthFactor = mScaleFromCAD;
                // Force is divided by the unit factor (1 for N), and moment is also multiplied by
                // mScaleFromCAD to bring its lever-arm length into model units.
                forceFactor = Units.getForceUnitFactor(fc);
                if (force.IsValid)
                    force = force / forceFactor;
                if (moment.IsValid)
                    moment = moment / forceFactor * lengthFactor;
                // A GH_List that does not hold a StructList falls through to the GH_Beam test and
                // ends in the type error.
                GH_List list = goo as GH_List;
                if(list!=null && list.Value is StructList)
                {
                    StructList l = list.Value as StructList;
                    if (l.Type != StructListType.Element)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List must comprise of elements");
                        return;
                    }
                    // Positive positions are multiplied by mScaleFromCAD. Negative positions pass
                    // through unchanged with the proportional flag true, whereas the patch
                    // component negates them. Example: -0.5 passes -0.5 as proportional, and 0
                    // passes 0 with the flag false.
                    List<StructLoad> loads = valroLixUtil.allocateLoadBeamPoint(l as StructList, ghlc.Value, localAxis
                            , position > 0.0 ? mScaleFromCAD * position : position, position < 0, force, moment, attribs);
                    mExistData.AddRange(loads.ConvertAll<int>(x => x.ID));
                    DA.SetDataList(0, loads.ConvertAll<GH_StructLoad>(x => new GH_StructLoad(x)));
                    return;
                }
                GH_Beam etgh = goo as GH_Beam;
                // A single valid element yields one load, output with SetData.
                if(etgh != null && etgh.IsValid)
                {
                    StructLoad sl = valroLixUtil.allocateLoadBeamPoint(etgh.Value, ghlc.Value, localAxis
                            , position > 0.0 ? mScaleFromCAD * position : position, position < 0, force, moment, attribs);
                    GH_StructLoad ld = new GH_StructLoad(sl);
                    mExistData.Add(sl.ID);
                    DA.SetData(0, ld);
                    return;
                }
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
            }
        }
        public override void ClearData()
        {
            // The loads are deleted while mExistData still lists them; the list is emptied only
            // afterwards.
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{D6728FC1-37B9-4592-95E1-44E21AAEB6F6}"); } }

    }
}
