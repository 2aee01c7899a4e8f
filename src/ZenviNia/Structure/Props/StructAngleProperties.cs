namespace ZenviNia.Structure.Props
{
    /// <summary> Angle: vertical leg of depth D and thickness Tw, horizontal leg of width B and thickness Tt. </summary>
    public class StructAngleProperties : StructBaseProperties
    {
        internal double D, B, Tw, Tt;
        public StructAngleProperties(string name, double d, double b, double tw, double tt) : base(name)
        {
            D = d; B = b; Tw = tw; Tt = tt;
            outline(0, 0, B, 0, B, Tt, Tw, Tt, Tw, D, 0, D);
            It = (D * Tw * Tw * Tw + (B - Tw) * Tt * Tt * Tt) / 3;
            Asz = D * Tw;
            Asy = B * Tt;
        }
        internal override string Profile { get { return profile("A", D, B, Tw, Tt); } }
        public override string ToString() { return shapeLine(13, D, B, B, Tt, Tw, 0); }
    }
}
