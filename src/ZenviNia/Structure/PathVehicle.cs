/*
 * Defines the path-loading data of a structural model: alignments, path vehicles, user vehicles,
 * path loads and alignment points. An alignment is a chain of points, each either absolute or
 * relative to a model node, and `getCurve` turns it into a Rhino polycurve of lines and arcs. A
 * `PathVehicle` either copies an alignment's points or offsets them sideways in world XY. It does
 * this by offsetting that curve and pairing each offset segment with the base segment of the same
 * index. `UserVehicle` yields wheel loads taken from a library vehicle or computed from its axles,
 * and can read the region libraries from embedded resources. Resolving node-relative points needs
 * `ModelContext`, so the copied alignment keeps the base alignment's context.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure
{
    public class PathVehicle : StructObj
    {
        /// <summary>
        /// Set only by the offset constructor; the other constructors leave it null.
        /// </summary>
        public Alignment Alignment = null;
        /// <summary>
        /// Set only by the index-based constructor.
        /// </summary>
        internal int AlignmentIndex;
        internal double StartOffset, EndOffset;
        internal int Scale = 1;
        internal double Spacing = 0.5;
        /// <summary>
        /// A nonzero offset of either sign builds offset points. A zero offset copies the list but
        /// shares the same AlignmentPoint objects. ModelContext is carried over so the new
        /// alignment's getCurve can look up node positions.
        /// </summary>
        public PathVehicle(int id,string name, Alignment baseAlignment, double offset) : base(id, name)
        {
            if (Math.Abs(offset) > 0)
                Alignment = new Alignment(0, "", offsetAlignmentPoints(baseAlignment, offset)) { ModelContext = baseAlignment.ModelContext };
            else
                Alignment = new Alignment(0, "", new List<AlignmentPoint>(baseAlignment.Points)) { ModelContext = baseAlignment.ModelContext };
        }
        public PathVehicle() { }
        public PathVehicle(int id, string name, int alignment) : base(id, name)
        {
            AlignmentIndex = alignment;
        }
        /// <summary>
        /// Pairs each offset segment with the base segment of the same index. The base alignment
        /// must therefore have one more point than the offset rail has segments, or baseAPs[i + 1]
        /// goes out of range.
        /// </summary>
        private List<AlignmentPoint> offsetAlignmentPoints(Alignment a, double distance)
        {
            List<AlignmentPoint> baseAPs = a.Points;
            List<AlignmentPoint> newAPs = new List<AlignmentPoint>();
            PolyCurve rail = a.getCurve();
            // Offset is taken in the world XY plane with tolerance 0.01, and only the first
            // resulting curve is used.
            Curve offsetCurve = rail.Offset(Plane.WorldXY, distance, 0.01, CurveOffsetCornerStyle.None)[0];
            PolyCurve offsetRail = offsetCurve as PolyCurve;
            if (offsetRail == null)
            {
                offsetRail = new PolyCurve();
                // When the offset is not a polycurve, the conversion check decides between a
                // single straight line from its start to its end, or a single arc. If neither
                // applies, the method throws.
                if (GGE.ConvertToLinesArcs(offsetCurve, 0.001))
                {
                    offsetRail.Append(new Line(offsetCurve.PointAtStart, offsetCurve.PointAtEnd));
                }
                else
                {
                    Arc a2;
                    if (GGE.ConvertToArcs(offsetCurve, 0.001, out a2))
                        offsetRail.Append(a2);
                    else
                        throw new Exception(StringTable.GetString(29691));
                }
            }
            if (offsetRail != null)
            {
                for (int i = 0; i < offsetRail.SegmentCount; ++i)
                {
                    Curve trackCurve = offsetRail.SegmentCurve(i);
                    Curve rCurve = rail.SegmentCurve(i);
                    // The shift that moves each end of the base segment onto the offset segment.
                    // This shift is later added to node-relative locations so those points stay
                    // attached to their nodes.
                    Vector3d leftOffset = trackCurve.PointAtStart - rCurve.PointAtStart;
                    Vector3d rightOffset = trackCurve.PointAtEnd - rCurve.PointAtEnd;
                    AlignmentPoint ap2 = baseAPs[i + 1];
                    // Only the first segment also emits its start point; every segment emits its
                    // end point, giving segments + 1 points. For example, a node point with
                    // Location (0,0,0) whose segment start moves by (0,2,0) keeps its NodeID and
                    // gets Location (0,2,0).
                    if (i == 0)
                    {
                        AlignmentPoint ap = baseAPs[i];
                        if (ap.NodeID > 0)
                            newAPs.Add(new AlignmentPoint(ap.NodeID, addedToPoint(ap.Location, leftOffset), 0));
                        else
                            newAPs.Add(new AlignmentPoint(offsetRail.PointAtStart,0));
                    }
                    // Arc segments store the offset arc's own radius, so a radius of 10 offset 2
                    // towards the centre becomes 8. Lines store 0, which getCurve reads as
                    // straight.
                    ArcCurve ac = trackCurve as ArcCurve;
                    if (ac != null)
                    {
                        if (ap2.NodeID > 0)
                            newAPs.Add(new AlignmentPoint(ap2.NodeID, addedToPoint(ap2.Location, rightOffset), ac.Radius));
                        else
                            newAPs.Add(new AlignmentPoint(ac.PointAtEnd, ac.Radius));
                    }
                    else if (ap2.NodeID > 0)
                        newAPs.Add(new AlignmentPoint(ap2.NodeID, addedToPoint(ap2.Location, rightOffset), 0));
                    else
                        newAPs.Add(new AlignmentPoint(trackCurve.PointAtEnd, 0));
                }
            }
            return newAPs;
        }
        /// <summary>
        /// Returns a Vector3d because the node-based AlignmentPoint constructor takes one. An
        /// invalid point contributes nothing, leaving just the shift.
        /// </summary>
        private Vector3d addedToPoint(Point3d p1, Vector3d v)
        {
            if (p1.IsValid)
                return new Vector3d(p1.X + v.X, p1.Y + v.Y, p1.Z + v.Z);
            return v;
        }
        public override string ToString()
        {
            return ID.ToString() + StringTable.GetString(29501) + Name;
        }
    }
    /// <summary>
    /// Wheel loads come either from a library vehicle, converted once in the constructor, or from
    /// axles rebuilt on every request.
    /// </summary>
    public class UserVehicle : StructObj
    {
        public enum SGVehicleRegionLibrary { Australia = 0, India = 1, US = 2, User = 3, UK = 4 }
        /// <summary>
        /// True only for library-built vehicles; their converted wheel loads are never recomputed
        /// from axles.
        /// </summary>
        bool mUser = false;
        private SGVehicleRegionLibrary mVehicleLibrary = SGVehicleRegionLibrary.User;
        internal double Gauge;
        private List<SpaceGass.SGVehicleWheelLoad> mWheelLoads = new List<SpaceGass.SGVehicleWheelLoad>();
        internal List<VehicleAxle> Axles = new List<VehicleAxle>();
        public UserVehicle(int id, SGVehicleRegionLibrary vehicleLibrary, SpaceGass.SGVehicleLibraryVehicle sgLibraryVehicle) : base(id, sgLibraryVehicle.Name)
        {
            mUser = true;
            mVehicleLibrary = vehicleLibrary;
            mWheelLoads = sgLibraryVehicle.VehicleLoads.ToList().ConvertAll(new Converter<SpaceGass.VehicleLibraryVehicleLoads, SpaceGass.SGVehicleWheelLoad>(delegate (SpaceGass.VehicleLibraryVehicleLoads x) { return new SpaceGass.SGVehicleWheelLoad(x); }));
        }
        public UserVehicle() { }
        internal UserVehicle(int id, string name, double gauge, List<VehicleAxle> axles) : base(id, name)
        {
            Gauge = gauge;
            Axles.AddRange(axles);
        }
        /// <summary>
        /// Returns the internal list itself, so callers share it. A non-library vehicle without
        /// axles returns the list unchanged, which is empty by default. Each call restamps every
        /// load's VehicleIndex with this vehicle's ID.
        /// </summary>
        public List<SpaceGass.SGVehicleWheelLoad> getWheelLoads()
        {
            if (!mUser && Axles.Count > 0)
                calculateWheelLoads();
            applyVehicleIndex();
            return mWheelLoads;
        }
        private bool calculateWheelLoads()
        {
            // Clearing first keeps repeated calls from accumulating duplicates.
            mWheelLoads.Clear();
            // Sorted by Location ascending, and each axle adds its left load then its right load,
            // so three axles give six loads.
            List<VehicleAxle> orderedAxles = Axles.OrderBy(x => x.Location).ToList();
            foreach(VehicleAxle va in orderedAxles)
            {
                mWheelLoads.Add(createWheelLoad(va, true, va.LeftForce));
                mWheelLoads.Add(createWheelLoad(va, false, va.RightForce));
            }
            return true;
        }
        private SpaceGass.SGVehicleWheelLoad createWheelLoad(VehicleAxle va, bool left, Vector3d force)
        {
            // X is the axle position along the vehicle, and Y is +Offset for the left wheel and
            // -Offset for the right. An Offset of 0.9 at location 3 gives (3, 0.9) and (3, -0.9).
            Point2d pt = new Point2d(va.Location, left?va.Offset:-va.Offset);
            // Every computed wheel load gets a zero moment arm.
            Vector3d momentArm = new Vector3d(0, 0, 0);
            return new SpaceGass.SGVehicleWheelLoad(pt, force, momentArm);
        }
        private void applyVehicleIndex()
        {
            foreach (SpaceGass.SGVehicleWheelLoad wl in mWheelLoads)
                wl.VehicleIndex = ID;
        }
        public override string ToString()
        {
            // The final field is chosen by whether the library is User.
            return ID.ToString() + StringTable.GetString(32637) + Name + StringTable.GetString(32637) + mVehicleLibrary.ToString() + StringTable.GetString(32637) +(mVehicleLibrary==SGVehicleRegionLibrary.User? StringTable.GetString(31907): StringTable.GetString(32603)) + StringTable.GetString(31910);
        }
        /// <summary>
        /// Enum.GetValues orders by underlying value, so the libraries come back in the order
        /// Australia, India, US, UK, with User skipped.
        /// </summary>
        public static List<SpaceGass.VehicleLibrary> GetVehicleLibraries()
        {
            SpaceGass.Library.Serializer sLS = new SpaceGass.Library.Serializer();
            string sFile = string.Empty;
            List<SpaceGass.VehicleLibrary> vehicleLibraries = new List<SpaceGass.VehicleLibrary>();
            foreach (SGVehicleRegionLibrary svl in (SGVehicleRegionLibrary[])Enum.GetValues(typeof(SGVehicleRegionLibrary)))
            {
                if(!svl.Equals(SGVehicleRegionLibrary.User))
                {
                    string sFileName = string.Format(StringTable.GetString(31924), svl.ToString());
                    System.Reflection.Assembly assembly = typeof(UserVehicle).Assembly;
                    // Both names are lowercased, so the resource suffix match ignores case.
                    string sResourceName = sFileName.ToLower();
                    SpaceGass.VehicleLibrary stLibrary = null;
                    foreach (string res in assembly.GetManifestResourceNames())
                    {
                        // If several resources end with the name, the last match read wins.
                        if (res.ToLower().EndsWith(sResourceName))
                            sFile = new System.IO.StreamReader(assembly.GetManifestResourceStream(res)).ReadToEnd();
                    }
                    // The assignment inside the condition adds a library only when deserialization
                    // returns non-null.
                    if (!string.IsNullOrEmpty(sFile) && (stLibrary =  sLS.Deserialize<SpaceGass.VehicleLibrary>(sFile))!=null)
                        vehicleLibraries.Add(stLibrary);
                }
            }
            return vehicleLibraries;            
        }
    }
    public class PathLoad : StructObj
    {
        internal SpaceGass.SGPathLoadType LoadType;
        internal int ForceIndex;
        internal int PressureIndex;
        internal int ScenarioIndex;
        internal double LoadValue;
        internal double ScaleX = 1;
        internal double Eccentricity;
        internal int PathIndex;
        internal double ScaleY = 1;
        internal double ScaleZ = 1;
        internal double Exponent = 1.3;
        /// <summary>
        /// loadTypeIndex fills ForceIndex for Vehicle and PressureIndex for Pressure; any other
        /// type stores it nowhere.
        /// </summary>
        public PathLoad(int id, int pathIndex, int scenarioIndex, SpaceGass.SGPathLoadType loadType, int loadTypeIndex) : base(id, "")
        {
            PathIndex = pathIndex;
            ScenarioIndex = scenarioIndex;
            if ((LoadType = loadType) == SpaceGass.SGPathLoadType.Vehicle)
                ForceIndex = loadTypeIndex;
            else if (loadType == SpaceGass.SGPathLoadType.Pressure)
                PressureIndex = loadTypeIndex;
        }
        public PathLoad() { }
        public override string ToString()
        {
            // Indices of 0 are written as empty fields.
            return ScenarioIndex.ToString() + StringTable.GetString(28719) + ID.ToString() + StringTable.GetString(28719) + LoadType.ToString()+ StringTable.GetString(28719) + (ForceIndex>0?ForceIndex.ToString():"") + StringTable.GetString(28719) + (PressureIndex > 0 ? PressureIndex.ToString() : "") + StringTable.GetString(28719) + PathIndex.ToString() + StringTable.GetString(28719) + LoadValue.ToString(ggBasic.niDOT) + StringTable.GetString(28719) + ScaleX.ToString(ggBasic.niDOT) + StringTable.GetString(28719) + Eccentricity.ToString(ggBasic.niDOT) + StringTable.GetString(28719) + ScaleY.ToString(ggBasic.niDOT) + StringTable.GetString(28719) + ScaleZ.ToString(ggBasic.niDOT) + StringTable.GetString(28719) + Exponent.ToString(ggBasic.niDOT) ;
        }
    }
    /// <summary>
    /// With NodeID &gt; 0, Location is an offset from that node's point; otherwise it is absolute.
    /// A Radius &gt; 0 makes the segment ending at this point an arc.
    /// </summary>
    public class AlignmentPoint
    {
        public int PathIndex, NodeID;
        internal Point3d Location;
        public double Chainage;
        public double Radius = 0;
        public AlignmentPoint(int nodeID, Vector3d offset, double radius)
        {
            NodeID = nodeID;
            Radius = radius;
            // An invalid offset leaves Location at its default (0,0,0).
            if (offset.IsValid)
            {
                Location = new Point3d(offset.X, offset.Y, offset.Z);
            }
        }
        public AlignmentPoint(Point3d pt, double radius)
        {
            Location = pt;
            Radius = radius;
        }
        public override string ToString()
        {
            return PathIndex.ToString() + StringTable.GetString(28679) + NodeID.ToString() + StringTable.GetString(28679) + Location.X.ToString(ggBasic.niDOT) + StringTable.GetString(28679) + Location.Y.ToString(ggBasic.niDOT) + StringTable.GetString(28679) + Location.Z.ToString(ggBasic.niDOT) + StringTable.GetString(28679) + Math.Round(Radius, 5).ToString(ggBasic.niDOT) ;
        }
        /// <summary>
        /// Leaves NodeID at 0 and Location at (0,0,0), so getCurve would treat such a point as the
        /// absolute origin.
        /// </summary>
        public AlignmentPoint(double chainage, double radius)
        {
            Chainage = chainage;
            Radius = radius;
        }
    }
    public class Alignment : StructObj
    {
        /// <summary>
        /// Its Z axis is the rotation axis that sets which side of the chord an arc bulges to.
        /// </summary>
        public Plane mPlane = Plane.WorldXY;
        internal List<AlignmentPoint> Points = new List<AlignmentPoint>();
        public Alignment() : base() { }
        public Alignment(int id, string name, List<AlignmentPoint> alignPoints) : base(id, name)
        {
            Points.AddRange(alignPoints);
        }
        internal Alignment(int id, string name, List<AlignmentPoint> alignPoints, int groupId) : this(id, name, alignPoints)
        {
            GroupId = groupId;
        }
        internal Alignment(int id, string name, StructGridPlane gridPlane, List<AlignmentPoint> alignPoints) : this(id, name, alignPoints, gridPlane.GroupId) { }
        internal int StartIndex;
        internal int GroupId;
        /// <summary>
        /// Builds one segment per consecutive pair of points; the end point's Radius decides
        /// between arc and line. Fewer than two points yield an empty polycurve. Node-relative
        /// points index the analysis model's nodes through ModelContext.
        /// </summary>
        public PolyCurve getCurve()
        {
            PolyCurve rail = new PolyCurve();
            for(int i=1; i<Points.Count;++i)
            {
                AlignmentPoint ap = Points[i - 1], ap2 = Points[i];
                Point3d startPt = Point3d.Origin, endPt =Point3d.Origin;
                if (ap.NodeID > 0)
                    startPt = ModelContext.mAnalysisModel.mNodes[ap.NodeID].mPoint + ap.Location;
                else
                    startPt = ap.Location;
                double radius = ap2.Radius;
                if (ap2.NodeID > 0)
                    endPt = ModelContext.mAnalysisModel.mNodes[ap2.NodeID].mPoint + ap2.Location;
                else
                    endPt = ap2.Location;
                Curve line;
                if(radius>0)
                {
                    Vector3d tan = Vector3d.Unset;
                    // The first segment has no previous tangent, so its bulge side comes from the
                    // rotation alone.
                    if (rail.SegmentCount > 0)
                        tan = rail.TangentAtEnd;
                    line = getArcCurve(startPt, endPt, radius, mPlane, tan);
                }
                else
                    line = new LineCurve(startPt, endPt);
                if (line != null)
                    rail.AppendSegment(line);
            }
            return rail;
        }
        /// <summary>
        /// Finds the arc's middle point from the chord and radius, then fits an arc through start,
        /// middle and end.
        /// </summary>
        private ArcCurve getArcCurve(Point3d startPt,Point3d endPt, double radius, Plane plane, Vector3d tangent)
        {
            double midX = (startPt.X + endPt.X) / 2;
            double midY = (startPt.Y + endPt.Y) / 2;
            double midZ = (startPt.Z + endPt.Z) / 2;
            Point3d midPoint = new Point3d(midX, midY, midZ);
            double xDiff = (startPt.X - endPt.X);
            double yDiff = (startPt.Y - endPt.Y);
            double zDiff = (startPt.Z - endPt.Z);
            Vector3d sep = new Vector3d(xDiff,yDiff,zDiff);
            // Rotating the chord by 90° about the plane normal gives a perpendicular of the same
            // length, so sep.Length is the chord length.
            sep.Rotate(Math.PI / 2, plane.ZAxis);
            // The dot product flips the perpendicular when it points against the incoming tangent,
            // keeping the bulge on the side the previous segment leans towards.
            if (tangent.IsValid && Vector3d.Multiply(tangent, sep) < 0)
                sep.Reverse();
            double halflength = sep.Length / 2;
            // This is the sagitta, r - sqrt(r² - (c/2)²). With a chord of 10 and radius 13 it is
            // 13 - 12 = 1. With radius 5 it is 5, a semicircle. A radius below half the chord
            // makes the square root NaN.
            double dist = radius - Math.Sqrt(Math.Pow(radius, 2) - Math.Pow(halflength, 2));
            // Moves the chord midpoint along the perpendicular by the sagitta to reach the arc's
            // middle point.
            Line l = new Line(midPoint, sep, dist);
            Point3d midArc = new Point3d(l.To);
            return new ArcCurve(new Arc(startPt, midArc, endPt));
        }
    }
}
