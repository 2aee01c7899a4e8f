namespace ZenviNia.Structure.Props
{
    /// <summary> I section with tapered parts: flange thickness from Tf1 at the tips to Tf2 at the web, web thickness from Tw1 at the top to Tw2 at the bottom. </summary>
    public class StructTapIProperties : StructBaseProperties
    {
        internal double D, B, Rr, Tw1, Tw2, Tf1, Tf2;
        public StructTapIProperties(string name, double d, double b, double r, double tw1, double tw2, double tf1, double tf2) : base(name)
        {
            D = d; B = b; Rr = r; Tw1 = tw1; Tw2 = tw2; Tf1 = tf1; Tf2 = tf2;
            double c = B / 2, tf = (Tf1 + Tf2) / 2, tw = (Tw1 + Tw2) / 2;
            outline(0, 0, B, 0, B, Tf1, c + Tw2 / 2, Tf2, c + Tw1 / 2, D - Tf2, B, D - Tf1, B, D, 0, D, 0, D - Tf1, c - Tw1 / 2, D - Tf2, c - Tw2 / 2, Tf2, 0, Tf1);
            It = (2 * B * tf * tf * tf + (D - 2 * tf) * tw * tw * tw) / 3;
            Asz = D * tw;
            Asy = 2 * B * tf;
        }
        internal override string Profile { get { return profile("TI", D, B, Rr, Tw1, Tw2, Tf1, Tf2); } }
        public override string ToString() { return shapeLine(0, D, B, Tf1, Tf2, Tw1, Rr); }
    }
}
