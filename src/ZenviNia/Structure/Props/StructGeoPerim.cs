using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Section given by its closed outline in the section plane (Y across, Z up; the last point
    /// repeats the first). Torsion uses Saint-Venant's approximation for solid sections, A^4/(40 Ip).
    /// </summary>
    public class StructGeoPerim : StructBaseProperties
    {
        public List<Point3d> Perimeter = new List<Point3d>();
        public StructGeoPerim(string name, IEnumerable<Point3d> perimeter) : base(name)
        {
            Perimeter.AddRange(perimeter);
            if (Perimeter.Count > 0 && Perimeter[0].DistanceTo(Perimeter[Perimeter.Count - 1]) > 1e-12)
                Perimeter.Add(Perimeter[0]);
            if (Perimeter.Count < 4)
                return;
            fromOutline(Perimeter.Take(Perimeter.Count - 1).ToList());
            double ip = Iyy + Izz;
            It = ip > 0 ? A * A * A * A / (40 * ip) : 0;
            Asy = Asz = A * 5 / 6;
        }
    }
}
