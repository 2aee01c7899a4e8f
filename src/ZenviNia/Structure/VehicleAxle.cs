using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary> One vehicle axle: position along the vehicle, wheel offset from the centre line, and the left and right wheel forces and moments. </summary>
    public class VehicleAxle
    {
        public double Location, Offset;
        public Vector3d LeftForce, RightForce, LeftMoment, RightMoment;
        public VehicleAxle(double location, double offset, double leftForce, double rightForce)
            : this(location, offset, new Vector3d(0, 0, leftForce), new Vector3d(0, 0, rightForce), Vector3d.Unset, Vector3d.Unset) { }
        public VehicleAxle(double location, double offset, Vector3d leftForce, Vector3d rightForce, Vector3d leftMoment, Vector3d rightMoment)
        {
            Location = location;
            Offset = offset;
            LeftForce = leftForce;
            RightForce = rightForce;
            LeftMoment = leftMoment;
            RightMoment = rightMoment;
        }
    }
}
