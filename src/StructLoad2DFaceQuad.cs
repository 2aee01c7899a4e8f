using ZenviNia.Structure.StructLoads;

/// <summary>
/// A surface pressure load holding a load value for each of four corners.
/// </summary>
internal class StructLoad2DFaceQuad : StructLoad2DFace 
{
   /// <summary>
   /// One value per corner, four corners in fixed order.
   /// </summary>
   private double[] mLoadData = new double[4];
   internal StructLoad2DFaceQuad() : base() { }
}
