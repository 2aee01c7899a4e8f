namespace ZenviNia.Structure.Props
{
    /// <summary> Channel with its web on the left: depth, flange width, web and flange thickness. </summary>
    public class StructChannelProperties : StructBaseProperties
    {
        internal double D, B, Tw, Tf;
        public StructChannelProperties(string name, double d, double b, double tw, double tf) : base(name)
        {
            D = d; B = b; Tw = tw; Tf = tf;
            outline(0, 0, B, 0, B, Tf, Tw, Tf, Tw, D - Tf, B, D - Tf, B, D, 0, D);
            It = (2 * B * Tf * Tf * Tf + (D - 2 * Tf) * Tw * Tw * Tw) / 3;
            Asz = D * Tw;
            Asy = 2 * B * Tf;
        }
        internal override string Profile { get { return profile("CH", D, B, Tw, Tf); } }
        public override string ToString() { return shapeLine(9, D, B, Tf, Tf, Tw, 0); }
    }
}
