using Rhino.Geometry;

namespace ZenviNia.Structure.SpaceGass
{
    /// <summary>
    /// Vehicle is first, so a default path load is Vehicle.
    /// </summary>
    public enum SGPathLoadType { Vehicle, Pressure, vehicle = Vehicle, pressure = Pressure };
}
