using System.Drawing;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Attributes given to created nodes: colour, restraint, support stiffness, spring property,
    /// name, constraint axis and lowest number.
    /// </summary>
    public class StructNodeAttributes
    {
        public Color Color = Color.Empty;
        public StructNodeRestraint Restraint;
        public StructNodeSupport SupportStiffness;
        public int SpringProp, ConstraintAxis, mLowID = 1;
        public string Name = "";
        public StructNodeAttributes() { }
        public StructNodeAttributes(Color colour, StructNodeRestraint restraint, StructNodeSupport support, string name, int constraintAxis, int lowID)
        {
            Color = colour; Restraint = restraint; SupportStiffness = support; Name = name; ConstraintAxis = constraintAxis; mLowID = lowID;
        }
    }
}
