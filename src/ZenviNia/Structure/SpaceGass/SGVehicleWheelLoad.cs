/*
 * Holds one wheel's position and its force and moment vectors for the vehicle numbered
 * VehicleIndex, which no constructor sets. Loads are stored scaled by 1000 and written divided by
 * 1000.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.SpaceGass
{
   public class SGVehicleWheelLoad
   {
      public int VehicleIndex;
      private Point2d mLocation;
      private Vector3d mForce, mMoment;
      public SGVehicleWheelLoad() : base() { }
      public SGVehicleWheelLoad(Point2d location, Vector3d vehiclePointForce, Vector3d vehiclePointMoment)
      { mLocation = location; mForce = vehiclePointForce; mMoment = vehiclePointMoment; }
      /// <summary>
      /// Library values are multiplied by 1000 on the way in: an Fz of -50 is stored as -50000.
      /// </summary>
      internal SGVehicleWheelLoad(VehicleLibraryVehicleLoads vvl)
      {
         mLocation = new Point2d((double)vvl.X, (double)vvl.Y);
         mForce = new Vector3d((double)vvl.Fx * 1000, (double)vvl.Fy * 1000, (double)vvl.Fz * 1000);
         mMoment = new Vector3d((double)vvl.Mx * 1000, (double)vvl.My * 1000, (double)vvl.Mz * 1000);
      }
      /// <summary>
      /// One tab-separated row: index, X, Y, three force and three moment components; the stored
      /// -50000 is written back as -50.
      /// </summary>
      public override string ToString()
      {
         return VehicleIndex.ToString() + "\t" + mLocation.X.ToString(valleBex.niDOT) + "\t" + mLocation.Y.ToString(valleBex.niDOT) + "\t" + 
            (mForce.X / 1000).ToString(valleBex.niDOT) + "\t" + (mForce.Y / 1000).ToString(valleBex.niDOT) + "\t" + (mForce.Z / 1000).ToString(valleBex.niDOT) + "\t" +
            (mMoment.X / 1000).ToString(valleBex.niDOT) + "\t" + (mMoment.Y / 1000).ToString(valleBex.niDOT) + "\t" + (mMoment.Z / 1000).ToString(valleBex.niDOT);
      }
   }
}
