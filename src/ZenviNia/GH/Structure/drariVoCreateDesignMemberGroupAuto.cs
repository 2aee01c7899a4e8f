/*
 * Builds structural beam elements in Grasshopper from a section property id and an axis curve,
 * splitting the member with optional curves, and puts the beams on the second output. The optional
 * orientation input is resolved into either an orientation point beside the curve midpoint or a
 * node id, and both are passed with the other inputs to valroLixUtil.genMember. The ids of the
 * beams each solve creates are collected in mExistData. ClearData releases those ids before the
 * base clear, so earlier beams are dropped when the solution is recomputed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class drariVoCreateDesignMemberGroupAuto : valroLixCompStructureElement
    {
        public drariVoCreateDesignMemberGroupAuto() : base(valroLix.mPref + "CreateMemberGroupAuto", "ggMember", "Automate the creation of design member groups by intersecting Structural Members with other curve elements. COMPONENT IN DEVELOPMENT. Please contact support@vendor.example to enable further")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        /// <summary>
        /// Releases every element id recorded by earlier solves through
        /// valroLixUtil.releaseElement. It then empties the list so no id is released twice, and
        /// finally lets the base class clear the outputs.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseElement(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Prop", "P", "Model id of Section Property", GH_ParamAccess.item);
            pManager.AddCurveParameter("Axis", "A", "Axis curve of member", GH_ParamAccess.item);
            pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0);
            pManager.AddGenericParameter("Beam Atts", "A", "Attributes to apply to Beam", GH_ParamAccess.item);
            pManager.AddCurveParameter("Splitters", "S", "Curves to split member into elements", GH_ParamAccess.list);
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for detecting split curve intersection", GH_ParamAccess.item, Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance);
            pManager.AddGenericParameter("Design Atts", "D", "Design Attributes not implemented yet!", GH_ParamAccess.item);
            // Orientation, beam attributes, splitters and design attributes may be left
            // unconnected. Property id and axis are required, and angle and tolerance fall back to
            // their registered defaults.
            pManager[2].Optional = pManager[4].Optional = pManager[5].Optional = pManager[7].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Design Member Groups", "M", "Structural Member (Not Implemented Yet)", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Structure Beams", "B", "Structure Beams", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double angle = 0; int o_id = 0;
            Curve curve = null;
            int id = 0;
            // Nothing is produced unless both the property id and the axis curve are read. Without
            // an orientation input, o_id stays 0 and o_pt stays Point3d.Unset when genMember is
            // called.
            if (DA.GetData(0, ref id) && DA.GetData(1, ref curve))
            {
                // The reference point is taken at the middle of the curve's parameter domain, not
                // its arc length. For example, domain 0..10 gives PointAt(5). Every orientation
                // point below is offset from this point.
                Rhino.Geometry.Point3d pt = curve.PointAt(curve.Domain.Mid), o_pt = Point3d.Unset;
                Grasshopper.Kernel.Types.IGH_Goo goo = null;
                if(DA.GetData(2, ref goo))
                {
                    Brep b = null;
                    Surface s = null;
                    // Brep conversion is tried first. Only when that fails is a surface conversion
                    // tried and turned into a brep.
                    if (!GH_Convert.ToBrep(goo, ref b, GH_Conversion.Both) && GH_Convert.ToSurface(goo, ref s, GH_Conversion.Both))
                        b = s.ToBrep();
                    if (b != null)
                    { 
                        Point3d ptss; ComponentIndex cii; double u, v; Vector3d ns = new Vector3d();
                        // The orientation point sits one mScaleToCAD step from the midpoint along
                        // the brep normal at the closest point. If no closest point is found, o_pt
                        // stays unset and only a remark is shown.
                        if (b.ClosestPoint(pt, out ptss, out cii, out u, out v, 0, out ns))
                            o_pt = pt + ns * GGRhino.GGRhino.mScaleToCAD;
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Unable to detect orientation point!");
                    }
                    else if (goo is IStructNode)
                        o_id = (goo as IStructNode).ID;
                    else
                    {
                        // XAxis is only a starting value. It is used when the vector conversion
                        // succeeds and then overwrites it.
                        Rhino.Geometry.Vector3d o_v = Vector3d.XAxis;
                        if (GH_Convert.ToVector3d(goo, ref o_v, GH_Conversion.Both))
                        {
                            // An invalid vector is ignored, leaving o_pt unset rather than failing
                            // the solve.
                            if (o_v.IsValid)
                            { 
                                o_v.Unitize();
                                o_pt = pt + o_v * GGRhino.GGRhino.mScaleToCAD;
                            }
                        }
                        else
                        { 
                            // Otherwise a point or an integer node id is accepted. If the input
                            // converts to none of these, the solve returns without output.
                            if(!(GH_Convert.ToPoint3d_Primary(goo, ref o_pt) || GH_Convert.ToPoint3d_Secondary(goo, ref o_pt) || GH_Convert.ToInt32(goo, out o_id, GH_Conversion.Both)))
                                return;
                        }
                    }
                }
                DA.GetData(3, ref angle);
                // Default attributes are used when the Beam Atts input is not connected.
                GH_BeamAtts atts = new GH_BeamAtts();
                DA.GetData(4, ref atts);
                List<Curve> crvs = new List<Curve>();
                DA.GetDataList(5, crvs);
                double tol = Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;

                // tol comes from the active document's absolute tolerance.
                List<IStructBeam> elems = valroLixUtil.genMember(atts.Value, id, curve, o_id, o_pt, angle, crvs, tol);

                DA.SetDataList(1, elems.ConvertAll(x => new GH_Beam(x)));
                // Records the new beam ids so the next ClearData can release them.
                mExistData.AddRange(elems.ConvertAll(x => x.ID));
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{74516FF2-08DC-4B0A-9EC9-33D6294C5E37}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddBeam; } }
    }
}
