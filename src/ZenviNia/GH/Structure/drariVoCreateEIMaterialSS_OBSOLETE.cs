/*
 * Reads a name and five material numbers, builds a StructMaterialElasticIso from them, registers
 * it with valroLixUtil.allocateMaterial and outputs it wrapped in a GH_StructMaterial. Each value
 * that allocateMaterial returns is kept in the inherited mExistData list. ClearData hands every
 * kept value back to valroLixUtil.releaseMaterial before the base clears the component's data, so
 * each allocation made while solving is paired with a release.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden component that builds an elastic isotropic material from six inputs and registers it
    /// through valroLixUtil.allocateMaterial for the life of the current solution.
    /// </summary>
    public class drariVoCreateEIMaterialSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public drariVoCreateEIMaterialSS_OBSOLETE()
        : base(valroLix.mPref + "Create Elastic Isotropic Material", "ggEIM", "Create Elastic Isotropic Material")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // Defaults are given in the units the descriptions name: pascals for E, kg/m3 for
            // density and per degree Celsius for expansion; F defaults to zero.
            pManager.AddNumberParameter("Elastic Modulus Pa", "E", "Elastic Modulus Pascal", GH_ParamAccess.item, 2.05E11);
            pManager.AddNumberParameter("Poisson's Ratio", "ν", "Poisson's Ratio", GH_ParamAccess.item, 0.3);
            pManager.AddNumberParameter("Density", "ρ", "Density kg/m3", GH_ParamAccess.item, 7850.0);
            pManager.AddNumberParameter("Coefficient of Thermal expansion", "α", "Coefficient of Thermal expansion / degree celsius", GH_ParamAccess.item, 1.2E-5);
            pManager.AddNumberParameter("Fc Characteristic concrete strength", "F", "Fc Characteristic concrete strength", GH_ParamAccess.item, 0.0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            // Releases come before the list is cleared; clearing first would drop the stored
            // values with nothing left to release them.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Only the name read is checked; the other GetData results are ignored, so a number
            // that is not read keeps the 0 set here.
            string name = "";
            double E = 0, G = 0, D = 0, T = 0;
            if (!DA.GetData(0, ref name)) return;
            DA.GetData(1, ref E);
            // The Poisson's ratio input is read into G and passed as the third constructor
            // argument, so the constructor call must keep the same order as these reads.
            DA.GetData(2, ref G);
            DA.GetData(3, ref D);
            DA.GetData(4, ref T);
            double fc = 0;
            DA.GetData(5, ref fc);
            StructMaterialElasticIso m = new StructMaterialElasticIso(0, name, E, G, D, T, fc);
            // One entry is recorded per SolveInstance call, so a component solved for three data
            // items holds three entries until the next ClearData releases them.
            mExistData.Add(valroLixUtil.allocateMaterial(m, false));
            GH_StructMaterial mat = new GH_StructMaterial(m);
            DA.SetData(0, mat);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Only what the base class writes is saved; this component adds no state of its own.
            bool result = base.Write(writer);
            return result;
        }
        public override Guid ComponentGuid
        {
            get
            {
                // Fixed identity that Grasshopper uses to match saved instances to this class;
                // changing it stops existing definitions from loading this component.
                return new Guid("{00687f2e-b842-41d4-b9b4-26c3e8c1fb25}");
            }
        }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.rhMaterial; } }
    }
}
