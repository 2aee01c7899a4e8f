namespace ZenviNia.Structure.Props
{
    /// <summary> Doubly symmetric I section: depth, flange width, web and flange thickness, root radius (left out of the outline). </summary>
    public class StructIProperties : StructBaseProperties
    {
        internal double D, B, Tw, Tf, Rr;
        public StructIProperties(string name, double d, double b, double tw, double tf, double r) : base(name)
        {
            D = d; B = b; Tw = tw; Tf = tf; Rr = r;
            double c = B / 2;
            outline(0, 0, B, 0, B, Tf, c + Tw / 2, Tf, c + Tw / 2, D - Tf, B, D - Tf, B, D, 0, D, 0, D - Tf, c - Tw / 2, D - Tf, c - Tw / 2, Tf, 0, Tf);
            It = (2 * B * Tf * Tf * Tf + (D - 2 * Tf) * Tw * Tw * Tw) / 3;
            Asz = D * Tw;
            Asy = 2 * B * Tf;
        }
        internal override string Profile { get { return profile("I", D, B, Tw, Tf, Rr); } }
        public override string ToString() { return shapeLine(7, D, B, Tf, Tf, Tw, Rr); }
    }
}
