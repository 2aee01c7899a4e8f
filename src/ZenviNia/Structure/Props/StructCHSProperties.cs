/*
 * Computes the properties of a circular tube in closed form. No outline is built, so no IFC
 * profile comes from it.
 */
using System;

namespace ZenviNia.Structure.Props
{
    /// <summary> Circular hollow section: outside diameter D, wall thickness T. </summary>
    public class StructCHSProperties : StructBaseProperties
    {
        internal double D, T;
        public StructCHSProperties(string name, double d, double t) : base(name)
        {
            D = d; T = t;
            // The inner diameter is floored at 0, so a wall thicker than half of D gives a solid
            // bar.
            double di = Math.Max(D - 2 * T, 0);
            A = Math.PI * (D * D - di * di) / 4;
            Iyy = Izz = Math.PI * (Math.Pow(D, 4) - Math.Pow(di, 4)) / 64;
            It = 2 * Iyy;
            Asy = Asz = A / 2;
            iy = iz = D / 2;
        }
        internal override string Profile { get { return profile("CHS", D, T); } }
        public override string ToString() { return shapeLine(4, D, 0, 0, 0, T, 0); }
    }
}
