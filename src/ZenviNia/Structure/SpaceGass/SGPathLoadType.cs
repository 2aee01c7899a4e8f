using Rhino.Geometry;

namespace ZenviNia.Structure.SpaceGass
{
    /// <summary>
    /// Vehicle is 0, so a default path load is Vehicle. The names spelled two ways are ordered so
    /// that Enum.ToString (a binary search of the names sorted by value) writes Vehicle and Pressure.
    /// </summary>
    public enum SGPathLoadType { vehicle, Vehicle = vehicle, Pressure, pressure = Pressure };
}
