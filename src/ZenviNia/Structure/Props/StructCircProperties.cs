/*
 * Builds a 36-point outline of a solid circle, then sets exact circle values.
 */
using System;
using System.Linq;

namespace ZenviNia.Structure.Props
{
    /// <summary> Solid circle of diameter D. </summary>
    public class StructCircProperties : StructBaseProperties
    {
        internal double D;
        public StructCircProperties(string name, double d) : base(name)
        {
            D = d;
            // Points lie every 10 degrees around the centre (D/2, D/2). fromOutline fills polygon
            // values, which the following lines overwrite, while the outline stays for IFC.
            outline(Enumerable.Range(0, 36).SelectMany(i => new[] { D / 2 * (1 + Math.Cos(i * Math.PI / 18)), D / 2 * (1 + Math.Sin(i * Math.PI / 18)) }).ToArray());
            A = Math.PI * D * D / 4;
            Iyy = Izz = Math.PI * Math.Pow(D, 4) / 64;
            It = 2 * Iyy;
            Asy = Asz = 0.9 * A;
            iy = iz = D / 2;
        }
        internal override string Profile { get { return profile("CIRC", D); } }
        public override string ToString() { return shapeLine(1, D, 0, 0, 0, 0, 0); }
    }
}
