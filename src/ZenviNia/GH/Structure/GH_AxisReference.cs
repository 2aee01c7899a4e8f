using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Axis reference goo, first value by default; it casts to its integer for the axis input.
    /// </summary>
    public class GH_AxisReference : GH_SSIEnum<AxisReference>
    {
        public GH_AxisReference() : base(default(AxisReference)) { }
    }
}
