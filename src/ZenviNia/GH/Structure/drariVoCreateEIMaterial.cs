/*
 * Builds an elastic isotropic structural material from values the user enters and outputs it
 * wrapped as GH_StructMaterial. SolveInstance reads the six inputs, converts them to the units the
 * material constructor takes, and registers the material through valroLixUtil.allocateMaterial,
 * keeping the returned entry in mExistData. ClearData later passes every kept entry to
 * valroLixUtil.releaseMaterial before emptying the list, so each solve's allocations are released
 * before the next solve.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;


namespace ZenviNia.GH.Structure
{
    public class drariVoCreateEIMaterial : valroLixCompStructureAttributes
    {
        public drariVoCreateEIMaterial() : base(valroLix.mPref + "MaterialCreateElasticIsotropic", "ggEIM", "Create Elastic Isotropic Material") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary | GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // The defaults are in the units named on the inputs, because SolveInstance rescales
            // them; a new default must also be in MPa, t/m3 or MPa.
            pManager.AddNumberParameter("Elastic Modulus MPa", "E", "Elastic Modulus MPa", GH_ParamAccess.item, 205000);
            pManager.AddNumberParameter("Poisson's Ratio", "ν", "Poisson's Ratio", GH_ParamAccess.item, 0.3);
            pManager.AddNumberParameter("Density", "ρ", "Density T/m3", GH_ParamAccess.item, 7.85);
            pManager.AddNumberParameter("Coefficient of Thermal expansion", "α", "Coefficient of Thermal expansion / degree celsius", GH_ParamAccess.item, 1.2E-5);
            pManager.AddNumberParameter("Fc Characteristic concrete strength MPa", "F", "Fc Characteristic concrete strength MPa", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            // Releases every material allocated by earlier solves; the list is emptied afterwards,
            // so no entry is released twice.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            double elasticmodulus = 0, poisson = 0, density = 0, alpha = 0;
            // Nothing is created or output unless a Name arrives; the other inputs fall back to
            // their registered defaults when left unconnected.
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref elasticmodulus);
                DA.GetData(2, ref poisson);
                DA.GetData(3, ref density);
                DA.GetData(4, ref alpha);
                double fcAsDouble = 0;
                DA.GetData(5, ref fcAsDouble);
                // MPa values are scaled by 10^6 and density by 1000, so the default E of 205000
                // becomes 2.05e11, density 7.85 becomes 7850, and an Fc of 0 stays 0; Poisson's
                // ratio and α pass through unchanged.
                ZenviNia.Structure.StructMaterialElasticIso mat = new ZenviNia.Structure.StructMaterialElasticIso(0, name,
                    elasticmodulus * Math.Pow(10, 6), poisson, density * 1000, alpha, fcAsDouble * Math.Pow(10, 6));
                // The entry is kept so that ClearData can release it, while the material itself
                // goes to the output.
                mExistData.Add(valroLixUtil.allocateMaterial(mat, false));
                GH_StructMaterial mm = new GH_StructMaterial(mat);
                DA.SetData(0, mm);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override System.Guid ComponentGuid => new System.Guid("{E3F83A1E-18E6-4BCE-A59B-DEA02EEFF422}");
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.rhMaterial;
    }
}
