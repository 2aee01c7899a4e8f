namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Pressure unit input; the integer is the index of the unit in Units.Stress.
    /// </summary>
    public class ParameterPressure : ggEnumParam<Units.Stress>
    {
        public ParameterPressure() : base() { }
        public override System.Guid ComponentGuid { get { return new System.Guid("{d16d2721-c86a-4ee2-9f20-01000c582c63}"); } }
    }
}
