/*
 * Grasshopper components that build the inputs of a bridge moving-load analysis and write them to
 * file. The user vehicle component collects axle values from the axle component into a
 * UserVehicle. The library component instead picks a catalogue vehicle by region and name, and the
 * pressure component defines an equivalent pressure load. Each allocation goes through
 * valroLixUtil and its ID is stored in mExistData; ClearData releases those IDs before clearing
 * the list. When its Active input is true, the export component writes the moving loads to an .sgt
 * file through valroLixUtil.
 */
using Grasshopper.Special;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino.Display;
using Rhino.Geometry;
using Grasshopper;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.GGRhino;
using GH_IO.Serialization;

using ComponentGuid = System.Guid;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Turns a name and a list of axles into a UserVehicle allocated through valroLixUtil.
    /// </summary>
    public class drariVoUserVechicle : ZenviNia.GH.Structure.valroLixComp
    {
        public drariVoUserVechicle() : base(ZenviNia.GH.Structure.valroLix.mPref + "UserVechicle", "ggUV", "UserVechicle", ZenviNia.GH.Structure.valroLix.mGHCat, ZenviNia.GH.Structure.valroLix.mGHSubCat + "LoadsBridge")
        {
            Hidden = true;
        }
        public override ComponentGuid ComponentGuid
        { get { return new ComponentGuid("{12FC8F07-FB91-4B7B-BE46-0C71D5C7A6A3}"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Axles", "A", "Axles", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Vehicle", "V", "User Vehicle", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Both the name and the axle list must be read successfully before anything is
            // allocated.
            if (DA.GetData<string>(0, ref name))
            {
                List<GH_StructVechicleAxle> axles = new List<GH_StructVechicleAxle>();
                if (DA.GetDataList<GH_StructVechicleAxle>(1, axles))
                {
                    // Each axle wrapper is unwrapped to its VehicleAxle value, keeping input
                    // order; the second argument is a fixed 0.
                    UserVehicle uv = valroLixUtil.allocateUserVehicle(name, 0, axles.ConvertAll<VehicleAxle>(x => x.Value));
                    mExistData.Add(uv.ID);
                    DA.SetData(0, new GH_StructUserVehicle(uv));
                }
            }
        }
        public override void ClearData()
        {
            // Uses the same vehicle release routine as the library component, since both allocate
            // UserVehicle objects.
            valroLixUtil.releaseUserVehicle(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Builds a single VehicleAxle value. It allocates nothing through valroLixUtil and keeps no
    /// IDs to release, so it has no ClearData override.
    /// </summary>
    public class drariVoVechicleAxle : ZenviNia.GH.Structure.valroLixComp
    {
        public drariVoVechicleAxle() : base(ZenviNia.GH.Structure.valroLix.mPref + "VechicleAxle", "ggVA", "Create a Vechicle Axle to be added to a User Vehicle", ZenviNia.GH.Structure.valroLix.mGHCat, ZenviNia.GH.Structure.valroLix.mGHSubCat + "LoadsBridge")
        {
            Hidden = true;
        }
        public override ComponentGuid ComponentGuid
        { get { return new ComponentGuid("{BA7E397E-53DF-4739-A239-0A6928FE5E1D}"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Location", "L", "Location, Based on Rhino document units", GH_ParamAccess.item);
            pManager.AddNumberParameter("Offset", "R", "Offset, Based on Rhino document units", GH_ParamAccess.item);
            pManager.AddVectorParameter("Left Force", "L", "Left Force", GH_ParamAccess.item);
            pManager.AddVectorParameter("Right Force", "R", "Right Force", GH_ParamAccess.item);
            pManager.AddVectorParameter("Left Moment", "L", "Left Force", GH_ParamAccess.item);
            pManager.AddVectorParameter("Right Moment", "R", "Right Force", GH_ParamAccess.item);
            // The Units input lists the Units.Force names, maps its integers to them and defaults
            // to newtons.
            string[] fuNames = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Units", "U", "Force Units" + GH.Structure.valroLixBasic.summarizeEnum(fuNames), GH_ParamAccess.item, (int)Units.Force.N);
            GH.Structure.valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, fuNames);
            // Only the two moment inputs are optional; location, offset and both forces are
            // required before an axle is built.
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Vehicle Axle", "A", "Vehicle Axle", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double location = 0, offset = 0;
            // Moments start as Unset, so an unconnected optional moment input can be recognised
            // later by IsValid.
            Vector3d fl = Vector3d.Unset, fr = Vector3d.Unset;
            Vector3d ml = Vector3d.Unset, mr = Vector3d.Unset;
            // All four required reads must succeed; the moment reads that follow may fail without
            // stopping the solve.
            if (DA.GetData<double>(0, ref location) && DA.GetData<double>(1, ref offset) && DA.GetData<Vector3d>(2, ref fl) && DA.GetData<Vector3d>(3, ref fr))
            {
                DA.GetData<Vector3d>(4, ref ml);
                DA.GetData<Vector3d>(5, ref mr);
                double len = GGRhino.GGRhino.mScaleFromCAD;
                Units.Force fu = Units.Force.N;
                int index = 0;
                if (DA.GetData<int>(6, ref index))
                {
                    try { fu = (Units.Force)index; }
                    catch (Exception) { }
                }
                // Forces are multiplied by f = 1 / factor of the chosen unit, while
                // Units.Force.none leaves f at 1. For example, a unit whose factor is 1000 turns
                // an input of 5000 into 5.
                double f = 1;
                if (fu != Units.Force.none)
                    f = 1 / Units.getForceUnitFactor(fu);
                // Location and offset are scaled by mScaleFromCAD and forces by f. Moments are
                // scaled by both f and the length factor because they carry a length dimension. An
                // unset moment fails IsValid and is passed on still Unset.
                DA.SetData(0, new GH_StructVechicleAxle(new VehicleAxle(location * len, offset * len, fl * f, fr * f, ml.IsValid ? ml * f * len : ml, mr.IsValid ? mr * f * len : mr)));
            }
        }
    }
    /// <summary>
    /// Creates a UserVehicle from a catalogue entry chosen by region and vehicle name.
    /// </summary>
    public class drariVoLibraryVechicle : ZenviNia.GH.Structure.valroLixComp
    {
        /// <summary>
        /// Catalogue cache, loaded on the first solve and reused on later solves.
        /// </summary>
        public List<VehicleLibrary> mVehicleLibraries = null;
        public drariVoLibraryVechicle() : base(ZenviNia.GH.Structure.valroLix.mPref + "LibraryVechicle", "ggUV", "GSA UserVechicle", ZenviNia.GH.Structure.valroLix.mGHCat, ZenviNia.GH.Structure.valroLix.mGHSubCat + "LoadsBridge")
        {
            Hidden = true;
        }
        public override ComponentGuid ComponentGuid
        { get { return new ComponentGuid("{31B2D611-C4AC-488B-AC18-C6E1B79D7D8E}"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            string[] names = Enum.GetNames(typeof(UserVehicle.SGVehicleRegionLibrary));
            // The region input defaults to UK, and its integers map to the SGVehicleRegionLibrary
            // names.
            pManager.AddIntegerParameter("Region Filter", "R", "Select Region of Name filter:" + GH.Structure.valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, (int)UserVehicle.SGVehicleRegionLibrary.UK);
            GH.Structure.valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Vehicle", "V", "User Vehicle", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // If loading returns no libraries, the component reports an error and returns without
            // output.
            if (mVehicleLibraries == null)
            {
                mVehicleLibraries = UserVehicle.GetVehicleLibraries();
                if (mVehicleLibraries.Count == 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error loading Catologue Vehicle Libraries. Please Contact support@vendor.example");
                    return;
                }
            }
            UserVehicle.SGVehicleRegionLibrary region = UserVehicle.SGVehicleRegionLibrary.UK;
            string vehicleName = "";
            int index = 0;
            if (DA.GetData<int>(0, ref index))
            {
                try { region = (UserVehicle.SGVehicleRegionLibrary)index; }
                catch (Exception) { }
                // Choosing the User region only adds an error message; the lookup still runs with
                // that region's name.
                if (region == UserVehicle.SGVehicleRegionLibrary.User)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Use the User Vehicle and Axle Definition components to generate a bespoke user vehicle");
                if (DA.GetData<string>(1, ref vehicleName))
                {
                    // Finds the library whose Name equals the region's enum name, then the vehicle
                    // whose Name equals the input, both by case-sensitive string comparison. First
                    // requires a matching library, while FirstOrDefault yields null for an unknown
                    // vehicle name, which is handled below.
                    SGVehicleLibraryVehicle v = mVehicleLibraries.Select(x => x).Where(x => x.Name.CompareTo(region.ToString()) == 0).Select(x => x).First().Vehicles.Select(x=>x).Where(x=>x.Name.CompareTo(vehicleName)==0).Select(x=>x).FirstOrDefault();
                    if (v != null)
                    {
                        // The catalogue vehicle is allocated together with its region and is later
                        // released through releaseUserVehicle, like a user vehicle.
                        UserVehicle uv = valroLixUtil.allocateCatalogueVehicle(region, v);
                        mExistData.Add(uv.ID);
                        DA.SetData(0, new GH_StructUserVehicle(uv));
                    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Catalogue Vehicle could not be found");
                }
            }
        }
        public override void ClearData()
        {
            valroLixUtil.releaseUserVehicle(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Defines an equivalent pressure load from a name, length, width, spacing and load vector.
    /// </summary>
    public class drariVoUserVechiclePressureLoad : ZenviNia.GH.Structure.valroLixComp
    {
        public drariVoUserVechiclePressureLoad() : base(ZenviNia.GH.Structure.valroLix.mPref + "PathPressureLoad", "ggPPL", "Define a equivalent Vehcile Path Pressure Load", ZenviNia.GH.Structure.valroLix.mGHCat, ZenviNia.GH.Structure.valroLix.mGHSubCat + "LoadsBridge")
        {
            Hidden = true;
        }
        public override ComponentGuid ComponentGuid
        { get { return new ComponentGuid("{D449CFFB-71D4-4CEC-AA13-A93BB616D2DB}"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The defaults 1, 3.2 and 1 are multiplied by mScaleToCAD when the inputs are
            // registered, while SolveInstance multiplies the entered values by mScaleFromCAD.
            double len = GGRhino.GGRhino.mScaleToCAD;
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Length", "L", "Load Length, Based on Rhino document units", GH_ParamAccess.item, 1 * len);
            pManager.AddNumberParameter("Width", "W", "Load Width, Based on Rhino document units", GH_ParamAccess.item, 3.2 * len);
            pManager.AddNumberParameter("Spacing", "W", "Load Spacing, Based on Rhino document units", GH_ParamAccess.item, 1 * len);
            pManager.AddVectorParameter("Vector", "L", "Load Vector", GH_ParamAccess.item);
            string[] fuNames = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Units", "U", "Pressure Units" +GH.Structure.valroLixBasic.summarizeEnum(fuNames), GH_ParamAccess.item, (int)Units.Stress.kN_m2);
            GH.Structure.valroLixBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, fuNames);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Pressure Load", "L", "Path Pressure Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            double x = 0, y = 0, spacing = 0;
            Vector3d force = Vector3d.Unset;
            // Only the name's read result gates the allocation; the other reads keep the local
            // initial values if they fail.
            if (DA.GetData<string>(0, ref name))
            {
                DA.GetData<double>(1, ref x);
                DA.GetData<double>(2, ref y);
                DA.GetData<double>(3, ref spacing);
                DA.GetData<Vector3d>(4, ref force);
                double len = GGRhino.GGRhino.mScaleFromCAD;
                Units.Force fu = Units.Force.N;
                int index = 0;
                if (DA.GetData<int>(5, ref index))
                {
                    try { fu = (Units.Force)index; }
                    catch (Exception) { }
                }
                double f = 1;
                if (fu != Units.Force.none)
                    f = 1 / Units.getForceUnitFactor(fu);
                SGUserVehiclePressureLoad load = null;
                if (DA.GetData<int>(5, ref index))
                {
                    try
                    {
                        Units.Stress s = (Units.Stress)index;
                        if (s != Units.Stress.none)
                            f = 1 / Units.GetPressureUnitFactor(s);
                    }
                    catch (Exception) { }
                }
                // Sizes are passed width first, then length, then spacing, each scaled by
                // mScaleFromCAD; the load vector is scaled by f.
                load = valroLixUtil.allocateVehiclePressureLoad(name, y * len, x * len, spacing * len, force * f);
                mExistData.Add(load.ID);
                DA.SetData(0, new GH_StructUserVehiclePressure(load));
            }
        }
        public override void ClearData()
        {
            // Pressure loads have their own release routine, separate from the one used for
            // vehicles.
            valroLixUtil.releaseVehiclePressureLoad(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Writes the moving loads through valroLixUtil to an .sgt file. It keeps no IDs, so it has no
    /// ClearData override.
    /// </summary>
    public class drariVoExportMovingLoads : ZenviNia.GH.Structure.valroLixComp
    {
        public drariVoExportMovingLoads() : base(ZenviNia.GH.Structure.valroLix.mPref + "BakeMovingLoadFile", "ggUV", "Use this component to Bake a SG Moving Load file to be imported into the Moving Load Module of SpaceGass. This was required prior to SG14. If you are using SG14 the moving loads will automatically be baked to file and then imported through the bake procedure.", ZenviNia.GH.Structure.valroLix.mGHCat, ZenviNia.GH.Structure.valroLix.mGHSubCat + "LoadsBridge")
        {
            Hidden = true;
        }
        public override ComponentGuid ComponentGuid
        { get { return new ComponentGuid("{DDBC4A46-37C0-4D91-A700-DA84A9C9E306}"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BakeStructure; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Active", "A", "Activate to Export SpaceGass Moving Load File", GH_ParamAccess.item);
            pManager.AddTextParameter("FilePath", "P", "FilePath to Export to. Path should end with (.sgt)", GH_ParamAccess.item);
            pManager[1].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("FilePath", "P", "Written File Path", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool bActive = false;
            string path = "";
            DA.GetData<bool>(0, ref bActive);
            // While Active is false or cannot be read, nothing is written and the output stays
            // empty.
            if (bActive)
            {
                DA.GetData<string>(1, ref path);
                // The entered path may be empty because the input is optional. It is passed to
                // filePathWithGhDefault together with the current document and the .sgt extension,
                // and the result is the path actually used.
                path = GH.Structure.valroLixBasic.filePathWithGhDefault(path, OnPingDocument(), ".sgt", true);
                // Outputs the written path on success, or an empty string when the export reports
                // failure.
                DA.SetData(0, valroLixUtil.exportMovingLoadFile(path) ? path : "");
            }
        }
    }
}
