namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Attribute components for curve elements, filed with the other attributes.
    /// </summary>
    public abstract class valroLixCompStructureAttributeCurve : valroLixCompStructureAttribute
    {
        public valroLixCompStructureAttributeCurve(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
    }
}
