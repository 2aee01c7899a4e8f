namespace ZenviNia.Structure
{
    /// <summary> Fabric (membrane) material. </summary>
    public class StructMaterialFabric : StructMaterial
    {
        public StructMaterialFabric() { }
    }
}
