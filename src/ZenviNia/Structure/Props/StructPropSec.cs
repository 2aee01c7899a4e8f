using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure.Props
{
    /// <summary> Section property: its shape properties (mProperties), material number and design parameters. </summary>
    public class StructPropSec : StructObj
    {
        /// <summary> Stiffness modifiers for area, torsion and the two second moments; all 1 by default. </summary>
        public class Section_Analysis
        {
            internal double AreaFactor = 1, TorsionFactor = 1, IyFactor = 1, IzFactor = 1;
            public Section_Analysis() { }
            public Section_Analysis(double a, double j, double iy, double iz) { AreaFactor = a; TorsionFactor = j; IyFactor = iy; IzFactor = iz; }
        }
        /// <summary>
        /// Parameters for making a section: lowest section number, comment (Label), group or library,
        /// flag (Flipped), modifiers, geometry tolerance, colour, strengths (Fy, Fyw, Fu and the second
        /// set Fy2, Fyw2, Fu2) and fabrication code.
        /// </summary>
        public class Parameters
        {
            public int LowId = 1;
            internal string Label = "", Library = "";
            internal bool Flipped;
            internal Section_Analysis Modifiers;
            public double Tolerance;
            internal Color mColour = Color.Empty;
            internal double Fy, Fyw, Fu, Fy2, Fyw2, Fu2;
            internal FabricationCode Fabrication;
            public Parameters() { }
            public Parameters(int lowId, string label, string library, bool flipped, Section_Analysis modifiers, double tolerance, Color colour,
                double fy, double fyw, double fu, double fy2, double fyw2, double fu2, int fabrication)
            {
                LowId = lowId; Label = label; Library = library; Flipped = flipped; Modifiers = modifiers; Tolerance = tolerance; mColour = colour;
                Fy = fy; Fyw = fyw; Fu = fu; Fy2 = fy2; Fyw2 = fyw2; Fu2 = fu2; Fabrication = (FabricationCode)fabrication;
            }
        }
        internal StructBaseProperties mProperties;
        internal bool mGeometryMade, mNeedsInit = true;
        internal string mGivenName = "", mCatalogue = "";
        public int mMatIndex;
        public string Def = "";
        public bool mIsExplicit, mParametric = true;
        public string mProfileName = "";
        public StructPropSec() { }
        public StructPropSec(int id) : base(id, "") { }
        public StructPropSec(int id, string name) : base(id, name) { }
        public StructPropSec(int id, string name, string catalogue) : base(id, name) { mCatalogue = catalogue ?? ""; }
        public StructPropSec(StructPropSec s) : base(s)
        {
            if (s == null) return;
            mProperties = s.mProperties; mGeometryMade = s.mGeometryMade; mNeedsInit = s.mNeedsInit; mGivenName = s.mGivenName; mCatalogue = s.mCatalogue; mMatIndex = s.mMatIndex;
            Def = s.Def; mIsExplicit = s.mIsExplicit; mParametric = s.mParametric; mProfileName = s.mProfileName;
        }
        public StructBaseProperties Properties { get { return mProperties; } set { mProperties = value; } }
        /// <summary> The profile as an IFC closed profile from the shape's outline, scaled; null for shapes given without an outline. </summary>
        internal override ZenviNia.Ifc.IfcProfileDef GetIFC(ZenviNia.Ifc.DatabaseIfc db, double scale)
        {
            return mProperties?.mOutline == null ? null : new ZenviNia.Ifc.IfcProfileDef(db, Name, mProperties.mOutline.ConvertAll(p => new Point3d(p.Y * scale, p.Z * scale, 0)));
        }
        internal bool IsCatalogue { get { return !string.IsNullOrEmpty(mCatalogue); } }
        internal bool mDummy { get { return mIsDummy; } set { mIsDummy = value; } }
        /// <summary> Marks the section initialised; geometry is made from the shape properties when asked for. </summary>
        public virtual void initSection(bool genGeom)
        {
            mNeedsInit = false;
            if (genGeom && mProperties != null)
                mGeometryMade = true;
        }
        /// <summary> The document layer of the section, under the element layer; made when missing. </summary>
        internal int get3DLayer(RhinoDoc doc)
        {
            if (doc == null)
                return -1;
            Layer l = SolviFen.SolviFen.findLayer(doc, genName(), StructureModel.LayerManager.ElementLayer, true);
            return l == null ? -1 : l.Index;
        }
        /// <summary> Takes the shape properties given, or else those the profile text names, scaled by length factor scale. </summary>
        internal bool SetProfile(StructBaseProperties profile, string name, double scale)
        {
            StructBaseProperties p = profile ?? StructBaseProperties.Parse(name);
            if (p == null)
                return false;
            if (scale != 1)
            {
                double s2 = scale * scale, s4 = s2 * s2;
                p.A *= s2; p.Asy *= s2; p.Asz *= s2; p.Iyy *= s4; p.Izz *= s4; p.It *= s4; p.Iw *= s4 * s2; p.iy *= scale; p.iz *= scale;
                p.mOutline = p.mOutline?.ConvertAll(q => q * scale);
            }
            mProperties = p;
            mProfileName = name ?? "";
            return true;
        }
        /// <summary> Takes the section from a closed planar curve (or the outer edges of a planar surface) as an outline from its bottom left, its axes along world X (else Y) in that plane. </summary>
        internal bool SetFromGeometry(GeometryBase geom, double tol, double angleTol)
        {
            Curve c = geom as Curve;
            Brep b = geom as Brep;
            if (c == null && b != null)
            {
                Curve[] joined = Curve.JoinCurves(b.DuplicateNakedEdgeCurves(true, false), tol);
                if (joined.Length > 0)
                    c = joined[0];
            }
            Polyline pl;
            Plane pln;
            if (c == null || !c.IsClosed || !c.TryGetPlane(out pln, tol) || !c.TryGetPolyline(out pl))
                return false;
            Vector3d x = Vector3d.XAxis - (Vector3d.XAxis * pln.Normal) * pln.Normal;
            if (x.Length < 1e-6)
                x = Vector3d.YAxis - (Vector3d.YAxis * pln.Normal) * pln.Normal;
            pln = new Plane(pln.Origin, x, Vector3d.CrossProduct(pln.Normal, x));
            List<Point3d> pts = new List<Point3d>();
            foreach (Point3d p in pl)
            {
                Point3d m;
                pln.RemapToPlaneSpace(p, out m);
                pts.Add(new Point3d(0, m.X, m.Y) * GGRhino.GGRhino.mScaleFromCAD);
            }
            double y0 = pts.Min(p => p.Y), z0 = pts.Min(p => p.Z);
            mProperties = new StructGeoPerim(mName, pts.Select(p => new Point3d(0, p.Y - y0, p.Z - z0)));
            mParametric = false;
            return mProperties.A > 0;
        }
    }
}
