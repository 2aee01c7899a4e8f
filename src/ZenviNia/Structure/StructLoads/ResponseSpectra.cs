/*
 * A StructObj subtype with no data of its own; its three constructors only forward to the base.
 */
namespace ZenviNia.Structure.StructLoads
{
   public class ResponseSpectra : StructObj
   {
      public ResponseSpectra() : base() { }
      public ResponseSpectra(ResponseSpectra rs) : base(rs) { }
      public ResponseSpectra(int id, string name) : base(id, name) { }
   }
}
