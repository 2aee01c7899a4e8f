/*
 * Defines a spectral load component and a hidden class that only reports an error. The active
 * component needs a load case, a spectral curve name, a library name, a mass case and a direction
 * vector. It passes the mass case's ID and the other values to valroLixUtil.allocateLoadSpectral,
 * which builds a single load. The load's ID is kept in mExistData so that ClearData removes the
 * load before the next solve.
 */
using Grasshopper.Kernel;
using System;
using System.Drawing;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure;
using Grasshopper.Kernel.Special;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class drariVoLoadSpectral : valroLixComp
    {
        public drariVoLoadSpectral()
          : base(valroLix.mPref + "LoadSprectral", "ggLS", "Create Spectral Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }

        /// <summary>
        /// Quarternary places the component in the fourth group of the Loads panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override Bitmap Icon => Properties.Resources.TributoryLoad;

        public override Guid ComponentGuid { get { return new Guid("f2493198-c72f-44bf-ac8e-424b0bc01eed"); } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Case", "C", "Load case", GH_ParamAccess.item);
            // The curve and library names are passed on as typed; nothing here checks them against
            // a library.
            pManager.AddTextParameter("Spectral Curve", "S", "Spectral curve Name string. Ensure this matches the Curve Name from a SpaceGass Library Spectural Curve", GH_ParamAccess.item);
            pManager.AddTextParameter("Spectral Library", "L", "Spectral curve Library name. Ensure this matches the Curve SpaceGass supported", GH_ParamAccess.item);
            pManager.AddGenericParameter("Mass Case", "C", "Mass Load Case", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction Vector", "M", "Direction Vector and Magnitude", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Spectral Load", "L", "Spectral Load", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCase ghlc = null;
            string specCurve = "", specLibrary = "";
            // The mass case is read as an IGH_ComboCandidate, and only its ID reaches the load.
            IGH_ComboCandidate gh = null;
            // All four of the first inputs must be present, or the solve ends silently.
            if (DA.GetData(0, ref ghlc) && DA.GetData(1, ref specCurve) && DA.GetData(2, ref specLibrary) && DA.GetData(3, ref gh))
            {
                Vector3d force = Vector3d.Unset;
                // With no direction data, the solve ends without a message. Data that is present
                // but invalid raises an error instead.
                if (DA.GetData(4, ref force))
                {
                    if (!force.IsValid)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Direction Vector");
                        return;
                    }
                    // The vector is passed as entered, with no unit factor or mScaleFromCAD
                    // scaling.
                    StructLoad sl = valroLixUtil.allocateLoadSpectral(ghlc.Value, gh.ID, specCurve, specLibrary, force);
                    GH_StructLoad ld = new GH_StructLoad(sl);
                    mExistData.Add(sl.ID);
                    DA.SetData(0, ld);
                }
            }
        }

        public override void ClearData()
        {
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Hidden exposure keeps this class off the toolbar. It registers five inputs and a list output
    /// under its own GUID, but SolveInstance reads none of them.
    /// </summary>
    public class drariVoLoadSpectral_OBSOLETE : valroLixComp
    {
        public drariVoLoadSpectral_OBSOLETE()
          : base(valroLix.mPref + "LoadSprectral", "ggLS", "Create Spectral Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {}
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Case", "C", "Load case", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Mode Shape", "M", "OBSOLETE Mode Shape Number for Spectural Load", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Spectral Curve", "S", "Spectral curve Name string. Ensure this matches the Curve Name from a SpaceGass Library Spectural Curve", GH_ParamAccess.item);
            pManager.AddGenericParameter("Mass Case", "C", "Mass Load Case", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction Vector", "M", "Direction Vector and Magnitude", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Spectral Load", "L", "Spectral Load", GH_ParamAccess.list); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Only this error message is produced; no load is created and nothing is added to
            // mExistData.
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Obsolete component as missing inputs, please upgrade to revised component");
        }

        public override void ClearData()
        {
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{EEA17CEA-27E9-4AB4-9DF7-8A820BEFCD38}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }

    }
}
