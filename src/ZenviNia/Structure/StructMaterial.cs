using ZenviNia.Ifc;

namespace ZenviNia.Structure
{
    /// <summary> Material in SI units: elastic and shear moduli (Pa), density (kg/m3), thermal expansion (1/K). </summary>
    public class StructMaterial : StructObj
    {
        public double E, G, Density, ThermalExpansion;
        internal string mLibrary = "";
        IfcMaterial mIfcMaterial;
        public StructMaterial() { }
        public StructMaterial(int id, string name) : base(id, name) { }
        /// <summary> True for a material taken from a library. </summary>
        public bool IsCatalouge { get { return !string.IsNullOrEmpty(mLibrary); } }
        /// <summary> The IFC material of this material in db, made once per database. </summary>
        internal IfcMaterial ToIfcMaterial(DatabaseIfc db, StructureModel.IfcCache cache)
        {
            if (mIfcMaterial == null || mIfcMaterial.Database != db)
                mIfcMaterial = new IfcMaterial(db, mName);
            return mIfcMaterial;
        }
    }
}
