/*
 * Grasshopper components that allocate a structural beam in a shared model from a section property
 * id and either a centre-line curve or two end definitions (node ids, node objects or points),
 * with an optional orientation and attribute bundle. SolveInstance resolves the ends, derives a
 * reference point in the middle of the beam, and turns the orientation input into either a point
 * offset from that reference or a node id, then passes everything to valroLixUtil.allocateBeam.
 * The id of each valid created beam is kept in mExistData, and ClearData releases those ids before
 * the base data is cleared, so repeated solutions do not pile up elements. Both classes share the
 * same solve logic; the second is hidden and gives Angle a default of 0.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.SolviFen;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Visible beam creation component; it owns the model elements whose ids it records in
    /// mExistData.
    /// </summary>
    public class ggCreateBeam : valroLixCompStructureElement
    {
        internal static string mLabel = "Beam";
        public ggCreateBeam() : base((valroLix.mPref + "Create" + mLabel), ("gg" + mLabel), ("Create Structural " + mLabel + " part")) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        /// <summary>
        /// Releases every beam this component created in earlier solutions before its data is
        /// cleared, keeping the model in step with the component's output.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseElement(mExistData[i]);
            // The list is emptied after the releases so the same ids are not released a second
            // time.
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Prop is not marked optional, so without it SolveInstance produces no beam at all.
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            pManager[2].Optional = pManager[3].Optional = true;
            // Angle has no default, so when it is empty dAngle keeps NaN and allocateBeam receives
            // NaN.
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item);
            pManager.AddGenericParameter(mLabel + " Atts", "A", ("Attributes of " + mLabel), GH_ParamAccess.item);
            // Marking Angle and Atts optional here, after both are registered, lets the beam be
            // built from the property and ends alone.
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dAngle = double.NaN;
            IGH_Goo oCL = null, o2 = null, oOr = null;
            Point3d pt1 = Point3d.Unset, pt2 = Point3d.Unset, ptO = Point3d.Unset;
            // These negative, distinct sentinels mean "no node id given"; node lookups below run
            // only for ids greater than zero.
            int iNd = -1, iNd2 = -2, iNd3 = -3;
            int iProp = 0;
            // Without a property id the method returns with no output, and nothing is recorded in
            // mExistData.
            if (DA.GetData(0, ref iProp))
            {
                Point3d ptIn = new Point3d();
                if (DA.GetData(1, ref oCL))
                {
                    Curve crv = null;
                    // A value that converts to a curve takes precedence, so the integer, node and
                    // point branches only run when curve conversion fails.
                    if (!GH_Convert.ToCurve(oCL, ref crv, GH_Conversion.Both))
                    {
                        if (oCL is GH_Integer)
                            iNd = ((GH_Integer)oCL).Value;
                        else if (oCL is GH_Node)
                            iNd = ((GH_Node)oCL).Value.ID;
                        else
                        {
                            // An input that is neither an integer, a node nor a point ends the
                            // solution with no beam.
                            if (!GH_Convert.ToPoint3d(oCL, ref ptIn, GH_Conversion.Both))
                                return;
                            else
                                pt1 = ptIn;
                        }
                    }
                    // The reference point stays at the origin when either end cannot be located,
                    // for example a node id with no matching node.
                    Point3d ptBeam = new Point3d();
                    if (crv == null)
                    {
                        // Without a curve, the second end is required; an empty Node 2 input ends
                        // the solution.
                        if (DA.GetData(2, ref o2))
                        {
                            if (o2 is GH_Integer)
                                iNd2 = ((GH_Integer)o2).Value;
                            else if (o2 is GH_Node)
                                iNd2 = ((GH_Node)o2).Value.ID;
                            else
                            {
                                if (!GH_Convert.ToPoint3d(o2, ref ptIn, GH_Conversion.Both))
                                    return;
                                else
                                    pt2 = ptIn;
                            }
                            Point3d ptA = pt1, ptB = pt2;
                            // A node id is turned into a position only to compute the midpoint;
                            // the id itself, not ptA, is what allocateBeam receives.
                            if (!ptA.IsValid && iNd > 0)
                            {
                                IStructNode nd = valroLixUtil.Node(iNd);
                                if (nd != null)
                                    ptA = nd.Point;
                            }
                            if (!ptB.IsValid && iNd2 > 0)
                            {
                                IStructNode nd = valroLixUtil.Node(iNd2);
                                if (nd != null)
                                    ptB = nd.Point;
                            }
                            // For ends (0,0,0) and (4,2,6) the reference point is (2,1,3).
                            if (ptA.IsValid && ptB.IsValid)
                                ptBeam = new Point3d((ptA.X + ptB.X) / 2, (ptA.Y + ptB.Y) / 2, (ptA.Z + ptB.Z) / 2);
                        }
                        else
                            return;
                    }
                    else
                    {
                        // This is the point at the middle of the curve's parameter domain, which
                        // can differ from its arc-length midpoint when the parameterization is
                        // uneven.
                        Point3d pt = crv.PointAt(crv.Domain.Mid);
                        ptBeam = new Point3d(pt.X, pt.Y, pt.Z);
                    }
                    // If orientation is empty, ptO stays Unset and iNd3 stays -3, so allocateBeam
                    // gets no orientation reference.
                    if (DA.GetData(3, ref oOr))
                    {
                        Brep brp = null;
                        Surface srf = null;
                        // A Brep conversion is tried first and a plain surface is converted to a
                        // Brep, so both go through the same closest-point query.
                        if (!GH_Convert.ToBrep(oOr, ref brp, GH_Conversion.Both))
                        {
                            if (GH_Convert.ToSurface(oOr, ref srf, GH_Conversion.Both))
                                brp = srf.ToBrep();
                        }
                        if (brp != null)
                        {
                            // A maximum distance of 0 places no distance limit on the search; the
                            // orientation point lies one mScaleToCAD step from the reference along
                            // the surface normal there.
                            if (brp.ClosestPoint(ptBeam, out Point3d ptOn, out ComponentIndex ci, out double s, out double t, 0, out Vector3d normal))
                                ptO = ptBeam + normal * SolviFen.SolviFen.mScaleToCAD;
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
                        }
                        else if (oOr is GH_Node)
                            iNd3 = ((GH_Node)oOr).Value.ID;
                        else
                        {
                            // The vector starts as the X axis but is only used when conversion
                            // succeeds, which overwrites it.
                            Vector3d v = Vector3d.XAxis;
                            if (GH_Convert.ToVector3d(oOr, ref v, GH_Conversion.Both))
                            {
                                if (v.IsValid)
                                {
                                    // Unitizing makes the offset length independent of the input
                                    // length, so (3,4,0) and (0.6,0.8,0) give the same orientation
                                    // point.
                                    v.Unitize();
                                    ptO = ptBeam + v * SolviFen.SolviFen.mScaleToCAD;
                                }
                            }
                            else
                            {
                                // Point conversions are tried before the integer conversion; when
                                // only the integer succeeds, it is taken as the orientation node
                                // id and ptO stays Unset.
                                if (GH_Convert.ToPoint3d_Primary(oOr, ref ptIn) || GH_Convert.ToPoint3d_Secondary(oOr, ref ptIn))
                                    ptO = ptIn;
                                else if (!GH_Convert.ToInt32(oOr, out iNd3, GH_Conversion.Both))
                                    return;
                            }
                        }
                    }
                    DA.GetData(4, ref dAngle);
                    GH_BeamAtts bAtts = new GH_BeamAtts();
                    // When no attributes are supplied, a default-constructed GH_BeamAtts supplies
                    // the value passed to allocateBeam.
                    DA.GetData(5, ref bAtts);
                    // Both the resolved node ids and the raw points are passed, with unused ones
                    // left as sentinels or Point3d.Unset, so allocateBeam receives whichever end
                    // form was given.
                    GH_Beam b = new GH_Beam(valroLixUtil.allocateBeam(bAtts.Value, iProp, iNd, iNd2, pt1, pt2, crv, iNd3, ptO, dAngle));
                    // Only a valid beam is output and recorded, so ClearData never releases an id
                    // from a failed allocation.
                    if (b.IsValid)
                    {
                        DA.SetData(0, b);
                        mExistData.Add(b.Value.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("35262c63-37bb-481e-99b9-67f0d06da026"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }
    /// <summary>
    /// Hidden variant registered under its own GUID but with the same name and nickname as
    /// ggCreateBeam, so it stays hidden from the component tabs while sharing that component's
    /// behaviour.
    /// </summary>
    public class ggCreateBeamSS5_OBSOLETE : valroLixCompStructureElement
    {
        internal static string mLabel = "Beam";
        public ggCreateBeamSS5_OBSOLETE() : base((valroLix.mPref + "Create" + mLabel), ("gg" + mLabel), ("Create Structural " + mLabel + " part")) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Same release-then-clear sequence as ggCreateBeam.ClearData, tracking only this
        /// instance's beams.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            pManager[2].Optional = pManager[3].Optional = true;
            // Unlike ggCreateBeam, Angle defaults to 0, so dAngle receives 0 rather than keeping
            // NaN when the input is empty.
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter(mLabel + " Atts", "A", ("Attributes of " + mLabel), GH_ParamAccess.item);
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Beam", "B", "Structural Model Beam", GH_ParamAccess.item);
        }
        /// <summary>
        /// Same resolution of ends, reference point and orientation as ggCreateBeam.SolveInstance;
        /// any change there has to be repeated here to keep both in step.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dAngle = double.NaN;
            IGH_Goo oCL = null, o2 = null, oOr = null;
            Point3d pt1 = Point3d.Unset, pt2 = Point3d.Unset, ptO = Point3d.Unset;
            int iNd = -1, iNd2 = -2, iNd3 = -3;
            int iProp = 0;
            if (DA.GetData(0, ref iProp))
            {
                Point3d ptIn = new Point3d();
                if (DA.GetData(1, ref oCL))
                {
                    Curve crv = null;
                    if (!GH_Convert.ToCurve(oCL, ref crv, GH_Conversion.Both))
                    {
                        if (oCL is GH_Integer)
                            iNd = ((GH_Integer)oCL).Value;
                        else if (oCL is GH_Node)
                            iNd = ((GH_Node)oCL).Value.ID;
                        else
                        {
                            if (!GH_Convert.ToPoint3d(oCL, ref ptIn, GH_Conversion.Both))
                                return;
                            else
                                pt1 = ptIn;
                        }
                    }
                    Point3d ptBeam = new Point3d();
                    if (crv == null)
                    {
                        if (DA.GetData(2, ref o2))
                        {
                            if (o2 is GH_Integer)
                                iNd2 = ((GH_Integer)o2).Value;
                            else if (o2 is GH_Node)
                                iNd2 = ((GH_Node)o2).Value.ID;
                            else
                            {
                                if (!GH_Convert.ToPoint3d(o2, ref ptIn, GH_Conversion.Both))
                                    return;
                                else
                                    pt2 = ptIn;
                            }
                            Point3d ptA = pt1, ptB = pt2;
                            if (!ptA.IsValid && iNd > 0)
                            {
                                IStructNode nd = valroLixUtil.Node(iNd);
                                if (nd != null)
                                    ptA = nd.Point;
                            }
                            if (!ptB.IsValid && iNd2 > 0)
                            {
                                IStructNode nd = valroLixUtil.Node(iNd2);
                                if (nd != null)
                                    ptB = nd.Point;
                            }
                            if (ptA.IsValid && ptB.IsValid)
                                ptBeam = new Point3d((ptA.X + ptB.X) / 2, (ptA.Y + ptB.Y) / 2, (ptA.Z + ptB.Z) / 2);
                        }
                        else
                            return;
                    }
                    else
                    {
                        Point3d pt = crv.PointAt(crv.Domain.Mid);
                        ptBeam = new Point3d(pt.X, pt.Y, pt.Z);
                    }
                    if (DA.GetData(3, ref oOr))
                    {
                        Brep brp = null;
                        Surface srf = null;
                        if (!GH_Convert.ToBrep(oOr, ref brp, GH_Conversion.Both))
                        {
                            if (GH_Convert.ToSurface(oOr, ref srf, GH_Conversion.Both))
                                brp = srf.ToBrep();
                        }
                        if (brp != null)
                        {
                            // The surface-normal offset and the warning on a failed closest-point
                            // query match the visible component.
                            if (brp.ClosestPoint(ptBeam, out Point3d ptOn, out ComponentIndex ci, out double s, out double t, 0, out Vector3d normal))
                                ptO = ptBeam + normal * SolviFen.SolviFen.mScaleToCAD;
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
                        }
                        else if (oOr is GH_Node)
                            iNd3 = ((GH_Node)oOr).Value.ID;
                        else
                        {
                            Vector3d v = Vector3d.XAxis;
                            if (GH_Convert.ToVector3d(oOr, ref v, GH_Conversion.Both))
                            {
                                if (v.IsValid)
                                {
                                    v.Unitize();
                                    ptO = ptBeam + v * SolviFen.SolviFen.mScaleToCAD;
                                }
                            }
                            else
                            {
                                if (GH_Convert.ToPoint3d_Primary(oOr, ref ptIn) || GH_Convert.ToPoint3d_Secondary(oOr, ref ptIn))
                                    ptO = ptIn;
                                else if (!GH_Convert.ToInt32(oOr, out iNd3, GH_Conversion.Both))
                                    return;
                            }
                        }
                    }
                    DA.GetData(4, ref dAngle);
                    GH_BeamAtts bAtts = new GH_BeamAtts();
                    DA.GetData(5, ref bAtts);
                    // Receives the same argument set as the visible component, with dAngle
                    // defaulting to 0 here.
                    GH_Beam b = new GH_Beam(valroLixUtil.allocateBeam(bAtts.Value, iProp, iNd, iNd2, pt1, pt2, crv, iNd3, ptO, dAngle));
                    if (b.IsValid)
                    {
                        DA.SetData(0, b);
                        // Recording the id lets ClearData release this beam on the next solution.
                        mExistData.Add(b.Value.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{e9251007-c90b-4df9-9295-970181850f85}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }
}
