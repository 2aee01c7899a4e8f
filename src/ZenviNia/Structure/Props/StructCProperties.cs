using System;

namespace ZenviNia.Structure.Props
{
    /// <summary> Lipped C (cold formed) of one thickness t: depth, flange width, lip length, corner radius (left out of the outline). </summary>
    public class StructCProperties : StructBaseProperties
    {
        internal double D, B, L, T, Rr;
        public StructCProperties(string name, double d, double b, double lip, double t, double r) : base(name)
        {
            D = d; B = b; L = lip; T = t; Rr = r;
            if (L > T)
                outline(0, 0, B, 0, B, L, B - T, L, B - T, T, T, T, T, D - T, B - T, D - T, B - T, D - L, B, D - L, B, D, 0, D);
            else
                outline(0, 0, B, 0, B, T, T, T, T, D - T, B, D - T, B, D, 0, D);
            It = T * T * T * (D + 2 * B + 2 * Math.Max(L, 0)) / 3;
            Asz = D * T;
            Asy = 2 * B * T;
        }
        internal override string Profile { get { return profile("C", D, B, L, T, Rr); } }
        public override string ToString() { return shapeLine(0, D, B, T, T, T, Rr); }
    }
}
