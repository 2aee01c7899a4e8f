/*
 * Computes the properties of a rectangular tube in closed form, with no outline.
 */
using System;

namespace ZenviNia.Structure.Props
{
    /// <summary> Rectangular hollow section: depth D, width B, web (side) thickness Tw, flange (top and bottom) thickness Tf. </summary>
    public class StructRHSProperties : StructBaseProperties
    {
        internal double D, B, Tw, Tf;
        public StructRHSProperties(string name, double d, double b, double tw, double tf) : base(name)
        {
            D = d; B = b; Tw = tw; Tf = tf;
            // Inner sizes are floored at 0, so walls that meet in the middle give a solid
            // rectangle.
            double bi = Math.Max(B - 2 * Tw, 0), di = Math.Max(D - 2 * Tf, 0);
            A = B * D - bi * di;
            Iyy = (B * D * D * D - bi * di * di * di) / 12;
            Izz = (D * B * B * B - di * bi * bi * bi) / 12;
            // Thin-walled torsion is 4 Am^2 / sum(length / thickness), taken on the wall
            // centreline. Example with B = D = 0.1 and all walls 0.005: am = 0.009025, s = 76, It
            // ≈ 4.29e-6.
            double am = (B - Tw) * (D - Tf), s = 2 * (B - Tw) / Tf + 2 * (D - Tf) / Tw;
            It = s > 0 ? 4 * am * am / s : 0;
            Asz = 2 * D * Tw;
            Asy = 2 * B * Tf;
            iy = B / 2;
            iz = D / 2;
        }
        internal override string Profile { get { return profile("RHS", D, B, Tw, Tf); } }
        public override string ToString() { return shapeLine(6, D, B, 0, Tf, Tw, 0); }
    }
}
