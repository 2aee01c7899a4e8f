/*
 * Builds a rectangle outline, then sets exact rectangle values.
 */
using System;

namespace ZenviNia.Structure.Props
{
    /// <summary> Solid rectangle of depth D and width B. </summary>
    public class StructRectProperties : StructBaseProperties
    {
        internal double D, B;
        public StructRectProperties(string name, double d, double b) : base(name)
        {
            D = d; B = b;
            outline(0, 0, B, 0, B, D, 0, D);
            A = B * D;
            Iyy = B * D * D * D / 12;
            Izz = D * B * B * B / 12;
            double a = Math.Max(B, D), c = Math.Min(B, D);
            // Solid rectangle torsion uses long side a and short side c. For a square of side 0.1
            // the bracket is 1/3 − 0.1925 ≈ 0.1408, giving It ≈ 1.41e-5. A zero size gives 0.
            It = a > 0 ? a * c * c * c * (1.0 / 3 - 0.21 * c / a * (1 - Math.Pow(c / a, 4) / 12)) : 0;
            Asy = Asz = A * 5 / 6;
            iy = B / 2;
            iz = D / 2;
        }
        internal override string Profile { get { return profile("R", D, B); } }
        public override string ToString() { return shapeLine(3, D, B, 0, 0, 0, 0); }
    }
}
