using System;
using System.Collections.Generic;
using System.Globalization;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Section properties in model units (metres): area, second moments about the centroidal y (major,
    /// depth along z) and z axes, torsion and warping constants, shear areas and the centroid (iy, iz)
    /// measured from the bottom left of the outline. Shape subclasses compute them from their dimensions.
    /// </summary>
    public class StructBaseProperties
    {
        internal string mName = "";
        public double A, Iyy, Izz, It, Iw, Asy, Asz, iy, iz;
        public bool mIsExplicit = false;
        internal List<Point3d> mOutline;
        public StructBaseProperties() { }
        public StructBaseProperties(string name) { mName = name ?? ""; }
        /// <summary> The name given, else the profile text that Parse reads back. </summary>
        public string Title { get { return string.IsNullOrEmpty(mName) ? Profile : mName; } }
        internal virtual string Profile { get { return ""; } }
        /// <summary> Area, centroid and centroidal second moments of a closed outline given as (y, z) pairs. </summary>
        protected void fromOutline(IList<Point3d> pts)
        {
            double a = 0, sy = 0, sz = 0, iyy = 0, izz = 0;
            int n = pts.Count;
            mOutline = new List<Point3d>(pts);
            for (int i = 0; i < n; i++)
            {
                double y0 = pts[i].Y, z0 = pts[i].Z, y1 = pts[(i + 1) % n].Y, z1 = pts[(i + 1) % n].Z;
                double c = y0 * z1 - y1 * z0;
                a += c;
                sy += (y0 + y1) * c;
                sz += (z0 + z1) * c;
                izz += (y0 * y0 + y0 * y1 + y1 * y1) * c;
                iyy += (z0 * z0 + z0 * z1 + z1 * z1) * c;
            }
            a /= 2;
            if (Math.Abs(a) < 1e-16)
                return;
            iy = sy / (6 * a);
            iz = sz / (6 * a);
            A = Math.Abs(a);
            Izz = Math.Abs(izz / 12 - a * iy * iy);
            Iyy = Math.Abs(iyy / 12 - a * iz * iz);
        }
        protected void outline(params double[] yz)
        {
            List<Point3d> pts = new List<Point3d>();
            for (int i = 0; i + 1 < yz.Length; i += 2)
                pts.Add(new Point3d(0, yz[i], yz[i + 1]));
            fromOutline(pts);
        }
        protected static string num(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }
        protected static string profile(string key, params double[] dims)
        {
            string s = key;
            foreach (double d in dims)
                s += " " + num(d);
            return s;
        }
        /// <summary> SPACE GASS standard shape line: code, then D, Bt, Tf, Bb, Bw, Lmax, Tt, Tw, Lmin, Rr in mm, as SGSect.Parse reads it. </summary>
        protected static string shapeLine(int code, double D, double Bt, double Tf, double Tt, double Tw, double Rr)
        {
            string sep = StringTable.GetString(510);
            return code.ToString() + sep + "0" + sep + num(D * 1000) + sep + num(Bt * 1000) + sep + num(Tf * 1000) + sep + "0" + sep + "0" + sep + "0" + sep + num(Tt * 1000) + sep + num(Tw * 1000) + sep + "0" + sep + num(Rr * 1000);
        }
        public override string ToString()
        {
            return shapeLine(0, 0, 0, 0, 0, 0, 0);
        }
        /// <summary>
        /// Reads a profile text: the first shape key (I, CH, A, CHS, RHS, R, CIRC, TI, TT, Z, C), alone or
        /// ending a word, that is followed by its dimensions; text before it is skipped. Null when none.
        /// </summary>
        public static StructBaseProperties Parse(string s)
        {
            if (string.IsNullOrEmpty(s))
                return null;
            string[] parts = s.Split(new char[] { ' ', '\t', '(', ')', ',', ';', 'x', 'X' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                List<double> d = new List<double>();
                double v;
                for (int j = i + 1; j < parts.Length && double.TryParse(parts[j], NumberStyles.Float, CultureInfo.InvariantCulture, out v); j++)
                    d.Add(v);
                Func<int, double> g = k => k < d.Count ? d[k] : 0;
                StructBaseProperties p = null;
                string key = parts[i];
                int k0 = key.Length;
                while (k0 > 0 && char.IsLetter(key[k0 - 1]))
                    k0--;
                switch (key.Substring(k0).ToUpperInvariant())
                {
                    case "I": if (d.Count >= 4) p = new StructIProperties("", g(0), g(1), g(2), g(3), g(4)); break;
                    case "CH": if (d.Count >= 4) p = new StructChannelProperties("", g(0), g(1), g(2), g(3)); break;
                    case "A": if (d.Count >= 4) p = new StructAngleProperties("", g(0), g(1), g(2), g(3)); break;
                    case "CHS": if (d.Count >= 2) p = new StructCHSProperties("", g(0), g(1)); break;
                    case "RHS": if (d.Count >= 3) p = new StructRHSProperties("", g(0), g(1), g(2), d.Count > 3 ? g(3) : g(2)); break;
                    case "R": if (d.Count >= 2) p = new StructRectProperties("", g(0), g(1)); break;
                    case "CIRC": if (d.Count >= 1) p = new StructCircProperties("", g(0)); break;
                    case "TI": if (d.Count >= 7) p = new StructTapIProperties("", g(0), g(1), g(2), g(3), g(4), g(5), g(6)); break;
                    case "TT": if (d.Count >= 5) p = new StructTapTeeProperties("", g(0), g(1), g(2), g(3), g(4)); break;
                    case "Z": if (d.Count >= 4) p = new StructZProperties("", g(0), g(1), g(2), g(3), g(4), g(5)); break;
                    case "C": if (d.Count >= 4) p = new StructCProperties("", g(0), g(1), g(2), g(3), g(4)); break;
                }
                if (p != null)
                    return p;
            }
            return null;
        }
    }
}
