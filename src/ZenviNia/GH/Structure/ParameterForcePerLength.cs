namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Force per length unit input; the integer is the index of the unit in Units.ForcePerLength.
    /// </summary>
    public class ParameterForcePerLength : ggEnumParam<Units.ForcePerLength>
    {
        public ParameterForcePerLength() : base() { }
        public override System.Guid ComponentGuid { get { return new System.Guid("{a21130ce-c729-4363-8841-6d23e0056634}"); } }
    }
}
