using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure.GSA;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Base of members and finite elements: node numbers, property and material, orientation (node,
    /// vector or angle in degrees), end releases and offsets, drawing and IFC links. Positions are in
    /// model units; drawn geometry is scaled to the document.
    /// </summary>
    public class StructElem : StructObj, IStructElement
    {
        internal int[] mNodes = new int[0];
        internal int mPropertyIndex, mPropertyID, mMatIndex, mOrientationNode, mGroup, mLeftNativeNodeCount;
        internal ELEMTYPE mElemType;
        internal double mOrientationAngle, mOffY, mOffset;
        internal Vector3d mNormal = Vector3d.Unset;
        internal Vector3d mVerticalDirection = Vector3d.ZAxis, mDefaultDirectionWhenNonVertical = Vector3d.ZAxis;
        internal Vector3d[] mOffsets;
        internal StructElementRelease[] mReleases;
        internal Transform mSectTransform = Transform.Identity;
        internal Curve mAxisCurve;
        internal bool mLocalAxisReversed, mRotate;
        internal Guid mLineObjectGuid = Guid.Empty;
        internal IfcStructuralMember mIfcAnalysisMember;
        internal IfcObjectDefinition mIfcElement;

        internal int[] mIndexArray { get { return mNodes; } set { mNodes = value; } }
        internal int[] mNode { get { return mNodes; } }
        internal int mProperty { get { return mPropertyIndex; } set { mPropertyIndex = value; } }
        internal int mSection { get { return mPropertyIndex; } set { mPropertyIndex = value; } }
        internal int mMaterial { get { return mMatIndex; } set { mMatIndex = value; } }
        internal int mMaterialIndex { get { return mMatIndex; } set { mMatIndex = value; } }
        internal int mOrientNode { get { return mOrientationNode; } set { mOrientationNode = value; } }
        internal double mRotation { get { return mOrientationAngle; } set { mOrientationAngle = value; } }
        public double OrientationAngle { get { return mOrientationAngle; } set { mOrientationAngle = double.IsNaN(value) ? 0 : value; } }
        internal Vector3d mOrientationVector { get { return mNormal; } set { mNormal = value; } }
        public Vector3d OrientationVector { get { return mNormal; } set { mNormal = value; } }
        internal bool mDummy { get { return mIsDummy; } set { mIsDummy = value; } }
        internal bool IsVirtual { get { return mIsDummy; } }
        internal IfcStructuralMember mIfcMember { get { return mIfcAnalysisMember; } set { mIfcAnalysisMember = value; } }
        internal IfcStructuralMember mIfcBeam { get { return mIfcAnalysisMember; } }
        internal IfcStructuralMember mIfcPanel { get { return mIfcAnalysisMember; } }

        public int PropID { get { return mPropertyIndex; } }
        public int NodeA { get { return mNodes.Length > 0 ? mNodes[0] : 0; } }
        public int NodeB { get { return mNodes.Length > 1 ? mNodes[1] : 0; } }

        public StructElem() { }
        internal StructElem(int id, int prop, int a, int b) : this(id, prop, new int[] { a, b }) { }
        internal StructElem(int id, int prop, int[] nodes) : base(id, "")
        {
            mPropertyIndex = mPropertyID = prop;
            mNodes = nodes;
            mLeftNativeNodeCount = nodes.Length;
        }
        /// <summary>
        /// Copies another element; arrays and releases are copied, drawn objects are not shared.
        /// </summary>
        internal StructElem(IStructElement o) : base(o as StructObj)
        {
            StructElem e = (StructElem)o;
            foreach (FieldInfo fi in typeof(StructElem).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                fi.SetValue(this, fi.GetValue(e));
            mNodes = (int[])e.mNodes.Clone();
            mOffsets = e.mOffsets == null ? null : (Vector3d[])e.mOffsets.Clone();
            mReleases = e.mReleases == null ? null : Array.ConvertAll(e.mReleases, r => r == null ? null : r.Duplicate());
            mAxisCurve = e.mAxisCurve == null ? null : e.mAxisCurve.DuplicateCurve();
            mLineObjectGuid = Guid.Empty;
            Guid = Guid.Empty;
        }

        StructureAnalysisModel model { get { return ModelContext ?? valroLixUtil.ActiveModel; } }
        StructNode node(int id) { return model.Collections.Nodes[id]; }

        internal List<Point3d> getNodePoints()
        {
            List<Point3d> pts = new List<Point3d>(mNodes.Length);
            foreach (int i in mNodes)
            {
                StructNode n = node(i);
                pts.Add(n == null ? Point3d.Unset : n.RhinoPosition);
            }
            return pts;
        }
        /// <summary>
        /// Axis from the first to the last node, moved by the end offsets.
        /// </summary>
        internal Line AxisLine()
        {
            List<Point3d> pts = getNodePoints();
            if (pts.Count < 2)
                return Line.Unset;
            Point3d a = pts[0], b = pts[pts.Count - 1];
            if (mOffsets != null && mOffsets.Length > 1)
            {
                if (mOffsets[0].IsValid) a += mOffsets[0];
                if (mOffsets[1].IsValid) b += mOffsets[1];
            }
            return new Line(a, b);
        }
        internal Line line() { return AxisLine(); }
        internal Curve mCurve { get { return RhinoAxis; } }
        internal Curve RhinoAxis { get { return mAxisCurve != null ? mAxisCurve.DuplicateCurve() : new LineCurve(AxisLine()); } }
        public Curve Curve
        {
            get
            {
                Curve c = mElemType == ELEMTYPE.AREA ? outline() : RhinoAxis;
                c.Transform(GGRhino.GGRhino.mXformToCAD);
                return c;
            }
        }
        Curve outline()
        {
            List<Point3d> pts = getNodePoints();
            pts.Add(pts[0]);
            return new PolylineCurve(pts);
        }
        internal bool isStraight() { return mAxisCurve == null || mAxisCurve.IsLinear(); }
        internal bool Is3D() { return mNodes.Length > 2; }
        internal bool HasNode(int n) { return Array.IndexOf(mNodes, n) >= 0; }
        internal List<int> GetConnectedNodes(int n)
        {
            List<int> res = new List<int>();
            for (int i = 0; i < mNodes.Length; i++)
                if (mNodes[i] == n)
                {
                    if (i > 0) res.Add(mNodes[i - 1]);
                    if (i < mNodes.Length - 1) res.Add(mNodes[i + 1]);
                }
            return res;
        }
        internal string[] qList()
        {
            string quote = StringTable.GetString(21606);
            return new string[] { quote + mIndex.ToString() + quote };
        }
        internal virtual bool hasPlateElementShortSpanDimensions() { return false; }
        internal string getDstvType() { return mElemType.ToString(); }
        /// <summary>
        /// Reverses the node order, swapping end releases and offsets.
        /// </summary>
        internal void flipElem()
        {
            Array.Reverse(mNodes);
            if (mReleases != null) Array.Reverse(mReleases);
            if (mOffsets != null) Array.Reverse(mOffsets);
            if (mAxisCurve != null) mAxisCurve.Reverse();
            mLocalAxisReversed = !mLocalAxisReversed;
        }

        Vector3d defaultDirection(Vector3d x)
        {
            return x.IsParallelTo(mVerticalDirection, Math.PI / 180) != 0 ? Vector3d.XAxis : mDefaultDirectionWhenNonVertical;
        }
        static Vector3d perpendicular(Vector3d v, Vector3d x)
        {
            Vector3d p = v - (v * x) * x;
            return p.Unitize() ? p : Vector3d.Unset;
        }
        /// <summary>
        /// Local z before the angle: towards the orientation node, along the orientation vector, or
        /// the default (vertical, or global X for a vertical element), square to the axis x.
        /// </summary>
        Vector3d localZ(Line l, Vector3d x)
        {
            Vector3d z = Vector3d.Unset;
            StructNode n = mOrientationNode > 0 ? node(mOrientationNode) : null;
            if (n != null)
                z = perpendicular(n.RhinoPosition - l.From, x);
            else if (mNormal.IsValid)
                z = perpendicular(mNormal, x);
            return z.IsValid ? z : perpendicular(defaultDirection(x), x);
        }
        /// <summary>
        /// Plane at the start with x along the axis and z the orientation direction turned by the
        /// orientation angle; Unset for a zero-length element.
        /// </summary>
        public Plane OrientationPlane()
        {
            Line l = AxisLine();
            Vector3d x = l.Direction;
            if (!l.IsValid || !x.Unitize())
                return Plane.Unset;
            Vector3d z = rotate(localZ(l, x), x, mOrientationAngle);
            return new Plane(l.From, x, Vector3d.CrossProduct(z, x));
        }
        static Vector3d rotate(Vector3d v, Vector3d x, double degrees)
        {
            double a = degrees * Math.PI / 180;
            return v * Math.Cos(a) + Vector3d.CrossProduct(x, v) * Math.Sin(a);
        }
        /// <summary>
        /// Angle in degrees about the axis from the default direction to the orientation vector.
        /// </summary>
        internal double RotationAngle
        {
            get
            {
                Line l = AxisLine();
                Vector3d x = l.Direction;
                if (!x.Unitize()) return 0;
                Vector3d d = perpendicular(defaultDirection(x), x), z = localZ(l, x);
                return Math.Atan2(Vector3d.CrossProduct(d, z) * x, d * z) * 180 / Math.PI;
            }
        }
        internal void SetOrientation(Vector3d v, double angle)
        {
            mNormal = v;
            mOrientationNode = 0;
            OrientationAngle = angle;
        }
        /// <summary>
        /// Orients local z towards the point, turned by angle degrees; stored as a vector alone.
        /// </summary>
        internal void SetOrientationPoint(Point3d pt, double angle)
        {
            Line l = AxisLine();
            Vector3d x = l.Direction;
            x.Unitize();
            Vector3d z = perpendicular(pt - l.From, x);
            SetOrientation(z.IsValid ? rotate(z, x, double.IsNaN(angle) ? 0 : angle) : z, 0);
        }

        /// <summary>
        /// Box with the section's area and second moments (equivalent rectangle) along the axis, in
        /// document units; null without section properties.
        /// </summary>
        internal Box SectionBox()
        {
            SGSect s = model.Collections.Sections[mPropertyIndex];
            Props.StructBaseProperties p = s == null ? null : s.Properties;
            Plane pl = OrientationPlane();
            if (p == null || p.A <= 0 || !pl.IsValid)
                return Box.Unset;
            double d = Math.Sqrt(12 * p.Iyy / p.A) / 2, b = Math.Sqrt(12 * p.Izz / p.A) / 2;
            Box box = new Box(pl, new Interval(0, AxisLine().Length), new Interval(-b, b), new Interval(-d, d));
            box.Transform(GGRhino.GGRhino.mXformToCAD);
            return box;
        }
        public Mesh MeshRep
        {
            get
            {
                if (mElemType == ELEMTYPE.AREA)
                {
                    Mesh m = Face;
                    m.Transform(GGRhino.GGRhino.mXformToCAD);
                    return m;
                }
                Box box = SectionBox();
                return box.IsValid ? Mesh.CreateFromBox(box, 1, 1, 1) : null;
            }
        }
        public Brep GetBrep(bool capped)
        {
            Box box = SectionBox();
            return box.IsValid ? Brep.CreateFromBox(box) : null;
        }
        /// <summary>
        /// One mesh face through the element's nodes (a triangle when it has three).
        /// </summary>
        public Mesh Face
        {
            get
            {
                Mesh m = new Mesh();
                List<Point3d> pts = getNodePoints();
                foreach (Point3d p in pts)
                    m.Vertices.Add(p);
                if (pts.Count == 3) m.Faces.AddFace(0, 1, 2);
                else if (pts.Count > 3) m.Faces.AddFace(0, 1, 2, 3);
                m.Normals.ComputeNormals();
                return m;
            }
        }

        ObjectAttributes attributes(RhinoDoc doc, int layerIndex)
        {
            ObjectAttributes atts = doc.CreateDefaultAttributes();
            atts.LayerIndex = layerIndex;
            if (mObjectColour != Color.Empty) { atts.ColorSource = ObjectColorSource.ColorFromObject; atts.ObjectColor = mObjectColour; }
            TagAttributes(atts);
            return atts;
        }
        /// <summary>
        /// Draws the centreline (the outline of a finite element) on the layer, replacing an earlier
        /// drawing; the new object becomes this element's document object.
        /// </summary>
        internal void BakeToDocument(RhinoDoc doc, int layerIndex)
        {
            if (mLineObjectGuid != Guid.Empty)
                doc.Objects.Delete(mLineObjectGuid, true);
            mLineObjectGuid = doc.Objects.AddCurve(Curve, attributes(doc, layerIndex));
            Guid = mLineObjectGuid;
        }
        internal void _drawCL(RhinoDoc doc, int layerIndex) { BakeToDocument(doc, layerIndex); }
        internal void BakeMesh(RhinoDoc doc)
        {
            Mesh m = MeshRep;
            if (m != null)
                doc.Objects.AddMesh(m, attributes(doc, StructureModel.LayerManager.ElementLayer?.LayerIndex ?? 0));
        }
        /// <summary>
        /// Adds the solid drawing and returns this element's number, where a drawing loop goes on.
        /// </summary>
        internal int _draw3D(RhinoDoc doc)
        {
            BakeMesh(doc);
            return mIndex;
        }

        internal virtual IfcStructuralCurveMemberTypeEnum getIFCType(ref string name) { return IfcStructuralCurveMemberTypeEnum.RIGID_JOINED_MEMBER; }
        /// <summary>
        /// Analysis curve member between the end nodes' IFC connections (made before), with local z
        /// as axis, the section's profile (one per section, named as the section where it has no
        /// outline) and the section's material, else the element's.
        /// </summary>
        internal virtual IfcStructuralMember ToIfcStructuralMember(IfcStructuralAnalysisModel m, StructureAnalysisModel.ConvertToIfcOptions options, StructureModel.IfcCache cache)
        {
            StructNode a = node(NodeA), b = node(mNodes.Length > 0 ? mNodes[mNodes.Length - 1] : 0);
            if (a == null || b == null || a.IfcConnection == null || b.IfcConnection == null)
                return null;
            string name = mName;
            IfcStructuralCurveMemberTypeEnum type = getIFCType(ref name);
            SGSect s = model.Collections.Sections[mPropertyIndex];
            StructMaterial mat = model.Collections.Materials[s != null && s.mMatIndex != 0 ? s.mMatIndex : mMatIndex];
            Vector3d z = OrientationPlane().ZAxis;
            if (options.YAxisVertical)
                z = new Vector3d(z.X, -z.Z, z.Y);
            IfcProfileDef profile = null;
            if (s != null && !cache.Profiles.TryGetValue(s.ID, out profile))
                cache.Profiles[s.ID] = profile = s.GetIFC(m.Database, 1) ?? new IfcProfileDef(m.Database, s.Name, new List<Point3d>());
            mIfcAnalysisMember = new IfcStructuralCurveMember(m, a.IfcConnection, b.IfcConnection, type, z, mat == null ? null : mat.ToIfcMaterial(m.Database, cache)) { Name = name, Profile = profile };
            return mIfcAnalysisMember;
        }
        /// <summary>
        /// A finite element's analysis face joins the slab faces of its 2D property on the highest
        /// storey at or below its lowest node; members make no physical element.
        /// </summary>
        internal void ToIfcElement(IfcBuilding building, StructureAnalysisModel.ConvertToIfcOptions options, StructureModel.IfcCache cache, List<IfcStructuralSurfaceMember.StoreyFaces> storeyFaces)
        {
            IfcStructuralSurfaceMember sm = mIfcAnalysisMember as IfcStructuralSurfaceMember;
            if (sm == null || sm.Face == null || storeyFaces.Count == 0)
                return;
            double z = double.MaxValue;
            foreach (Point3d p in getNodePoints())
                z = Math.Min(z, options.YAxisVertical ? p.Y : p.Z);
            IfcStructuralSurfaceMember.StoreyFaces target = storeyFaces[0];
            foreach (IfcStructuralSurfaceMember.StoreyFaces f in storeyFaces)
                if (f.Storey.Elevation <= z + 1e-6 && (target.Storey.Elevation > z + 1e-6 || f.Storey.Elevation > target.Storey.Elevation))
                    target = f;
            IfcConnectedFaceSet set;
            if (target.Slabs.TryGetValue(mPropertyIndex, out set))
                set.CfsFaces.Add(sm.Face);
            else
                target.Slabs[mPropertyIndex] = new IfcConnectedFaceSet(new List<IfcFace>() { sm.Face });
        }

        /// <summary>
        /// Applies beam attributes: name, colour, end releases; the attribute offsets are added to
        /// offsets already present.
        /// </summary>
        internal virtual void setAtts(StructCurveElemAtts atts)
        {
            if (atts == null)
                return;
            if (!string.IsNullOrEmpty(atts.mName))
                mName = atts.mName;
            mObjectColour = atts.mColour;
            if (atts.mReleaseA != null || atts.mReleaseB != null)
                mReleases = new StructElementRelease[] { atts.mReleaseA == null ? new StructElementRelease() : atts.mReleaseA.Duplicate(), atts.mReleaseB == null ? new StructElementRelease() : atts.mReleaseB.Duplicate() };
            Vector3d a = atts.mOffsetA.IsValid ? atts.mOffsetA : Vector3d.Zero, b = atts.mOffsetB.IsValid ? atts.mOffsetB : Vector3d.Zero;
            if (a.IsZero && b.IsZero)
                return;
            if (mOffsets == null)
                mOffsets = new Vector3d[] { Vector3d.Zero, Vector3d.Zero };
            mOffsets[0] = (mOffsets[0].IsValid ? mOffsets[0] : Vector3d.Zero) + a;
            mOffsets[1] = (mOffsets[1].IsValid ? mOffsets[1] : Vector3d.Zero) + b;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context) { info.AddValue(GetType().Name, ToString()); }
        public void Dispose() { }

        /// <summary>
        /// Attributes of generated members: lowest number, name, colour, member type, end releases
        /// and offsets (model units), node coincidence tolerance.
        /// </summary>
        public class StructCurveElemAtts
        {
            internal int mLowID = 1, mType;
            internal string mName = "";
            internal Color mColour = Color.Empty;
            internal StructElementRelease mReleaseA, mReleaseB;
            internal Vector3d mOffsetA = Vector3d.Zero, mOffsetB = Vector3d.Zero;
            internal double mNodeTol;
            internal Guid mGlobalID = Guid.Empty;
            public StructCurveElemAtts() { }
            public StructCurveElemAtts(int lowID, string name, int colourIndex, Color colour, bool trim, Member.MemberType type, int lowNodeID, StructElementRelease releaseA, StructElementRelease releaseB, Vector3d offsetA, Vector3d offsetB, double nodeTol)
            {
                mLowID = lowID; mName = name ?? ""; mColour = colour; mType = (int)type;
                mReleaseA = releaseA; mReleaseB = releaseB; mOffsetA = offsetA; mOffsetB = offsetB; mNodeTol = nodeTol;
            }
        }
        /// <summary>
        /// Attributes of generated finite elements: lowest element and node numbers, group, dummy
        /// flag, coincidence tolerance and orientation angle (degrees).
        /// </summary>
        public class StructFiniteElemAtts
        {
            internal int mLowID = 1, mLowNodeID = 1, mGroup;
            internal bool mDummy;
            internal double mCoincTol, mAngle;
            public StructFiniteElemAtts() { }
            public StructFiniteElemAtts(int lowID, string name, int group, Color colour, bool dummy, int lowNodeID, IStructNode orientNode, List<Vector3d> orientations, double coincTol, double angle = 0)
            {
                mLowID = lowID; mGroup = group; mDummy = dummy; mLowNodeID = lowNodeID; mCoincTol = coincTol; mAngle = angle;
            }
        }
        /// <summary>
        /// Orientation axis text of a finite element record.
        /// </summary>
        public class OrientationAxis
        {
            internal string mAxis;
            public OrientationAxis(string axis) { mAxis = axis; }
        }
    }
}
