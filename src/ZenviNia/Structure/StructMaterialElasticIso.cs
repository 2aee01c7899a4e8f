/*
 * Stores an isotropic elastic material, derives its shear modulus from E and Poisson's ratio, and
 * writes or reads it as one comma-separated record. ToString writes SI values in round-trip form.
 * Parse strips any leading keyword, splits the fields and converts file units to SI through the
 * given scale factors, so a written record reads back unchanged when those factors are 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Isotropic elastic material. Its record: number, quoted name, E (Pa), Poisson's ratio, density
    /// (kg/m3), thermal expansion, concrete strength (Pa) and quoted library, comma separated; Parse
    /// also takes it after the keyword text and in file units.
    /// </summary>
    public class StructMaterialElasticIso : StructMaterial
    {
        public double Poisson, Fc;
        internal static string MaterialHeader = StringTable.GetString(32256) + Environment.NewLine;
        static string Keyword = StringTable.GetString(32265);
        public StructMaterialElasticIso(int id, string name, double e, double poisson, double density, double alpha, double fc) : this(id, name, "", e, poisson, density, alpha, fc) { }
        public StructMaterialElasticIso(int id, string name, string library, double e, double poisson, double density, double alpha, double fc) : base(id, name)
        {
            mLibrary = library ?? "";
            E = e;
            Poisson = poisson;
            // Isotropic relation G = E / (2(1 + ν)): E = 200e9 Pa with ν = 0.3 gives about 76.9e9
            // Pa.
            G = e / (2 * (1 + poisson));
            Density = density;
            ThermalExpansion = alpha;
            Fc = fc;
        }
        /// <summary>
        /// Round-trip format, so a written value parses back to the same double.
        /// </summary>
        static string num(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }
        public override string ToString()
        {
            return mID.ToString() + ",\"" + mName + "\"," + num(E) + "," + num(Poisson) + "," + num(Density) + "," + num(ThermalExpansion) + "," + num(Fc) + ",\"" + mLibrary + "\"";
        }
        public static StructMaterialElasticIso Parse(string str, StructureModel.ScaleFactors sf)
        {
            if (string.IsNullOrEmpty(str))
                return null;
            // Strips repeated leading keywords; the length check stops an endless loop when the
            // keyword is empty.
            while (Keyword.Length > 0 && str.StartsWith(Keyword))
                str = str.Substring(Keyword.Length);
            List<string> f = getFields(str);
            // A record without at least the number, name and E fields gives null.
            if (f.Count < 3)
                return null;
            // Missing or blank fields read as 0; non-numeric text throws.
            Func<int, double> v = k => k < f.Count && !string.IsNullOrWhiteSpace(f[k]) ? double.Parse(f[k], CultureInfo.InvariantCulture) : 0;
            double p = sf.modelToPascalsFactor, l = sf.modelToMetreFactor;
            // E and fc scale by the pressure factor, and density by the force factor over length
            // to the fourth power, since kg/m3 equals N·s²/m⁴. Poisson's ratio and alpha stay
            // unscaled, and the library at field index 7 is optional.
            return new StructMaterialElasticIso(int.Parse(f[0]), f[1].Trim().Trim('"'), f.Count > 7 ? f[7].Trim().Trim('"') : "", v(2) * p, v(3), v(4) * sf.modelToNewtonsFactor / (l * l * l * l), v(5), v(6) * p);
        }
    }
}
