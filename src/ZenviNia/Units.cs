using System;

namespace ZenviNia
{
    /// <summary>
    /// Units and their factors. Each factor is the number of the unit in one SI unit
    /// (metre, newton, pascal) unless the method says otherwise. Names spelled two ways come last
    /// with values of their own (and the same factor), so that enum names and values stay in step
    /// in the components' value lists.
    /// </summary>
    public static class Units
    {
        public enum Length { Metres, Millimetres, Centimetres, Feet, Inches }
        public enum Force { N, kN, lb, kip, None, k, none }
        public enum ForcePerLength { N_m, kN_m, N_mm, lb_inch, kipPerFoot }
        public enum MomentPerLength { N_m, kN_m, k_ft_m }
        public enum Moment { Nm, kNm, kipinch }
        public enum Mass { Newton, kg, Tonne_BritishMetric }
        public enum Stress { Pa, kPa, MPa, kN_m2, psi, psf, KipPerSquareInch, None, KiloPascal, none }

        public static readonly double[] factor_to_metre = { 1, 1000, 100, 1 / 0.3048, 1 / 0.0254 };
        public static readonly double[] factor_from_newtons = { 1, 0.001, 1 / 4.4482216, 1 / 4448.2216, 1, 1 / 4448.2216, 1 };
        public static readonly double[] factor_from_pascal = { 1, 0.001, 1e-6, 0.001, 1 / 6894.757, 1 / 47.880259, 1 / 6894757.0, 1, 0.001, 1 };
        /// <summary>Newtons per metre in one unit.</summary>
        static readonly double[] n_per_m = { 1, 1000, 1000, 4.4482216 / 0.0254, 4448.2216 / 0.3048 };
        static readonly double[] nm_per_m = { 1, 0.001, 1 / (4448.2216 * 0.3048) };
        static readonly double[] per_newton_weight = { 1, 1 / 9.80665, 1 / 9806.65 };

        public static double getLengthUnitFactor(Length u) { return factor_to_metre[(int)u]; }
        /// <summary>1 for a value that is no force unit (a stress unit cast to Force), as for None.</summary>
        public static double getForceUnitFactor(Force u) { return (int)u < factor_from_newtons.Length ? factor_from_newtons[(int)u] : 1; }
        public static double GetPressureUnitFactor(Stress u) { return factor_from_pascal[(int)u]; }
        public static double getForcePerLengthUnitFactor(ForcePerLength u) { return n_per_m[(int)u]; }
        public static double getMomentPerLengthUnitFactor(MomentPerLength u) { return nm_per_m[(int)u]; }
        /// <summary>Mass units in the weight of one newton.</summary>
        public static double getMassFactor(Mass u) { return per_newton_weight[(int)u]; }

        /// <summary>Length unit named by a file word (name or symbol, any case); metres when unknown.</summary>
        public static Length find(string word, double unused) { return Lookup(word, Length.Metres, "m", "mm", "cm", "ft", "in"); }
        public static Force findForce(string word, double unused) { return Lookup(word, Force.N, "n", "kn", "lbf", "kips"); }
        public static Stress findStress(string word, double unused) { return Lookup(word, Stress.Pa, "pa", "kpa", "mpa", "kn/m2", "psi", "psf", "ksi"); }
        static T Lookup<T>(string word, T def, params string[] symbols) where T : struct
        {
            string w = (word ?? "").Trim().Trim('"', '\'');
            T ret;
            if (Enum.TryParse(w, true, out ret)) return ret;
            for (int i = 0; i < symbols.Length; i++)
                if (string.Compare(w, symbols[i], true) == 0) return (T)Enum.ToObject(typeof(T), i);
            return def;
        }
    }
}
