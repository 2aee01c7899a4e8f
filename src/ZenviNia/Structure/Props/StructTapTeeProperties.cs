namespace ZenviNia.Structure.Props
{
    /// <summary> Tee with its flange on top; the flange thickness runs from Tf1 at the tips to Tf2 at the web. </summary>
    public class StructTapTeeProperties : StructBaseProperties
    {
        internal double D, B, Tw, Tf1, Tf2;
        public StructTapTeeProperties(string name, double d, double b, double tw, double tf1, double tf2) : base(name)
        {
            D = d; B = b; Tw = tw; Tf1 = tf1; Tf2 = tf2;
            double c = B / 2, tf = (Tf1 + Tf2) / 2;
            outline(c - Tw / 2, 0, c + Tw / 2, 0, c + Tw / 2, D - Tf2, B, D - Tf1, B, D, 0, D, 0, D - Tf1, c - Tw / 2, D - Tf2);
            It = (B * tf * tf * tf + (D - tf) * Tw * Tw * Tw) / 3;
            Asz = D * Tw;
            Asy = B * tf;
        }
        internal override string Profile { get { return profile("TT", D, B, Tw, Tf1, Tf2); } }
        public override string ToString() { return shapeLine(0, D, B, Tf1, Tf2, Tw, 0); }
    }
}
