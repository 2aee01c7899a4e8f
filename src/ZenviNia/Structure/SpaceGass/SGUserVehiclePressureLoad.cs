/*
 * Describes a user pressure load on a bridge deck by width (3.2 by default), length, load spacing
 * (1 by default) and a load vector, and writes them with ID and name as one tab-separated row.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.SpaceGass
{
   /// <summary>
   /// Defines a custom pressure load applied to a bridge deck.
   /// </summary>
   public class SGUserVehiclePressureLoad : StructObj
   {
      public double Length;
      public double Width = 3.2, LoadSpacing = 1;
      public Vector3d Load = Vector3d.Unset;
      public SGUserVehiclePressureLoad() : base() { }
      public SGUserVehiclePressureLoad(int id, string name, double width, double length, double loadSpacing, Vector3d load) : base(id, name)
      { Width = width; Length = length; LoadSpacing = loadSpacing; Load = load; }
      public override string ToString()
      {
         // The load components are written divided by 1000, so a Z of -5000 is written as -5.
         return ID.ToString() + "\t" + Name + "\t" + Width.ToString(valleBex.niDOT) + "\t" + Length.ToString(valleBex.niDOT) + "\t" + LoadSpacing.ToString(valleBex.niDOT) + "\t" + 
            (Load.X / 1000).ToString(valleBex.niDOT) + "\t" + (Load.Y / 1000).ToString(valleBex.niDOT) + "\t" + (Load.Z / 1000).ToString(valleBex.niDOT);
      }
   }
}
