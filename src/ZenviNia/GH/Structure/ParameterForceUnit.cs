namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Force unit input; the integer is the index of the unit in Units.Force.
    /// </summary>
    public class ParameterForceUnit : ggEnumParam<Units.Force>
    {
        public ParameterForceUnit() : base() { }
        public override System.Guid ComponentGuid { get { return new System.Guid("{fff8aa1c-d631-47d2-a8fa-630608144ca5}"); } }
    }
}
