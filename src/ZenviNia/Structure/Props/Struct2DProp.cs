/*
 * Writes a 2D property as a comma-separated PROP_2D record and reads one back, using invariant
 * culture so numbers round-trip independently of the machine's locale. Parse needs at least five
 * fields and reads the modifiers only when all of them are present; otherwise the field defaults
 * remain in force.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// 2D (plate/shell) property: material number, thickness (m), bending and membrane thickness (as a
    /// fraction of the thickness when relative), shear thickness and the thin (Kirchhoff) plate flag.
    /// Its record: PROP_2D, number, quoted name, material, thickness, then the modifiers.
    /// </summary>
    public class Struct2DProp : StructObj
    {
        public enum PROP2DTYPE { WALL, SLAB, SHELL }
        public class Parameters { }
        internal static string Keyword = "PROP_2D";
        public int mMatIndex;
        public double mThickness, mBendingThickness = 1, mMembraneThickness = 1, mShearThickness;
        public bool mBendingRelative = true, mMembraneRelative = true, mIsKType;
        public Struct2DProp(int id, string name) : base(id, name) { }
        /// <summary>
        /// Starts with number 0; a null material gives material number 0.
        /// </summary>
        public Struct2DProp(string name, StructMaterial material, double thickness, bool thin) : base(0, name)
        {
            mMatIndex = material == null ? 0 : material.mID;
            mThickness = thickness;
            mIsKType = thin;
        }
        /// <summary>
        /// The "R" format with invariant culture keeps a decimal point and full precision.
        /// </summary>
        static string num(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }
        public override string ToString()
        {
            // Example: number 3, name Slab, material 2, thickness 0.2 and defaults give
            // PROP_2D,3,"Slab",2,0.2,1,1,1,1,0,0 (eleven fields).
            return Keyword + "," + mID.ToString() + ",\"" + mName + "\"," + mMatIndex.ToString() + "," + num(mThickness) + "," + (mBendingRelative ? 1 : 0).ToString() + "," + num(mBendingThickness) + ","
                + (mMembraneRelative ? 1 : 0).ToString() + "," + num(mMembraneThickness) + "," + num(mShearThickness) + "," + (mIsKType ? 1 : 0).ToString();
        }
        internal static Struct2DProp Parse(StructureAnalysisModel model, string line)
        {
            List<string> f = getFields(line);
            // The keyword is compared case-insensitively after trimming.
            if (f.Count < 5 || string.Compare(f[0].Trim(), Keyword, true) != 0)
                return null;
            // A missing or blank field reads as 0; a non-numeric field makes double.Parse throw.
            Func<int, double> v = k => k < f.Count && !string.IsNullOrWhiteSpace(f[k]) ? double.Parse(f[k], CultureInfo.InvariantCulture) : 0;
            // int.Parse throws on a non-integer number; the name is trimmed of spaces, then of
            // quotes.
            Struct2DProp p = new Struct2DProp(int.Parse(f[1]), f[2].Trim().Trim('"')) { ModelContext = model };
            p.mMatIndex = (int)v(3);
            p.mThickness = v(4);
            // Only when all eleven fields are present; a record with 5 to 10 fields keeps the
            // defaults for every modifier, even those it contains.
            if (f.Count > 10)
            {
                p.mBendingRelative = v(5) != 0; p.mBendingThickness = v(6);
                p.mMembraneRelative = v(7) != 0; p.mMembraneThickness = v(8);
                p.mShearThickness = v(9); p.mIsKType = v(10) != 0;
            }
            return p;
        }
    }
}
