/*
 * Builds a Z outline, drawing lips only when they are longer than the flange thickness, and adds
 * thin-walled torsion and shear areas.
 */
using System;

namespace ZenviNia.Structure.Props
{
    /// <summary> Z section: bottom flange to the left, top flange to the right, optional lips of length L (0: none). </summary>
    public class StructZProperties : StructBaseProperties
    {
        internal double D, B, Tw, Tf, Rr, L;
        public StructZProperties(string name, double d, double b, double tw, double tf, double r, double lip) : base(name)
        {
            D = d; B = b; Tw = tw; Tf = tf; Rr = r; L = lip;
            // This is the right edge of the top flange: the web spans B − Tw to B, and the top
            // flange reaches a further B from the web's left face.
            double e = 2 * B - Tw;
            if (L > Tf)
                outline(0, 0, B, 0, B, D - Tf, e - Tf, D - Tf, e - Tf, D - L, e, D - L, e, D, B - Tw, D, B - Tw, Tf, Tf, Tf, Tf, L, 0, L);
            else
                outline(0, 0, B, 0, B, D - Tf, e, D - Tf, e, D, B - Tw, D, B - Tw, Tf, 0, Tf);
            // Each lip adds a strip of length L − Tf and thickness Tf; without lips this term is
            // 0.
            It = (2 * B * Tf * Tf * Tf + (D - 2 * Tf) * Tw * Tw * Tw + 2 * Math.Max(L - Tf, 0) * Tf * Tf * Tf) / 3;
            Asz = D * Tw;
            Asy = 2 * B * Tf;
        }
        internal override string Profile { get { return profile("Z", D, B, Tw, Tf, Rr, L); } }
        public override string ToString() { return shapeLine(25, D, B, Tf, Tf, Tw, Rr); }
    }
}
