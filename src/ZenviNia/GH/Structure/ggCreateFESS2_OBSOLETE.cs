/*
 * Grasshopper component that builds one structural finite element from a 2D property and three or
 * four corners, where each corner can be a node ID, a GH_Node or anything convertible to a point.
 * SolveInstance first resolves the property ID and then reads the corners in order. It stops with
 * no output at the first required corner that is missing or unreadable, while the fourth corner
 * and the angle may be left unconnected. The gathered values go to valroLixUtil.allocateFE, and
 * the IDs of any elements created are kept in mExistData so ClearData can pass them to
 * valroLixUtil.releaseFE before the next solve.
 */
using System;

using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class ggCreateFESS2_OBSOLETE : valroLixCompStructureElement
    {

        public ggCreateFESS2_OBSOLETE()
          : base(valroLix.mPref + "CreateFiniteElement", "ggFE", "Create Structural Finite Element from points")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// Hands every element ID recorded by earlier solves to valroLixUtil.releaseFE and empties
        /// the list before the base clear, so each recompute starts with no recorded elements.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node", "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            // Optional applies to the parameter just added: index 4 is N4 and index 5 is the
            // angle, so a triangle needs only P and N1 to N3.
            pManager[4].Optional = true;
            pManager.AddNumberParameter("Angle", "A", "Axis orientation Angle (Degrees)", GH_ParamAccess.item);
            pManager[5].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Model Finite Element", "E", "Structural Model FE", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo ighProp = null;
            if (DA.GetData(0, ref ighProp))
            {
                // A GH_Struct2dProp supplies its own ID and a plain GH_Integer is taken directly
                // as the ID. Anything else must cast to int or the solve ends with no output, so
                // the starting 1 is overwritten on every path that continues.
                int propID = 1;
                GH_Struct2dProp structProp = ighProp as GH_Struct2dProp;
                if (structProp != null)
                    propID = structProp.Value.ID;
                else if (ighProp is GH_Integer)
                    propID = ((GH_Integer)ighProp).Value;
                else
                {
                    int id = 0;
                    if (ighProp.CastTo < int>(out id))
                        propID = id;
                    else
                        return;
                }

                // Input slot counter, starting after the property and post-incremented by each
                // read: slots 1 to 4 are the corners and slot 5 is the angle.
                int index = 1;
                IGH_Goo goo1 = null;
                IGH_Goo goo2 = null;
                IGH_Goo goo3 = null;
                IGH_Goo goo4 = null;
                Point3d p1 = Point3d.Unset, p2 = Point3d.Unset, p3 = Point3d.Unset, p4 = Point3d.Unset;
                // Each corner starts with its own negative ID and an Unset point. A corner read as
                // an integer or node changes only its ID, and one read as a point changes only its
                // point, so allocateFE receives both values for every corner.
                int node1ID = -1, node2ID = -2, node3ID = -3, node4ID = -4;
                // Scratch point reused by every conversion; Point3d is a struct, so assigning it
                // to p1..p4 copies the value before the next conversion overwrites pt.
                Point3d pt = new Point3d();
                // The block after this test always runs. A missing first corner, or one that is
                // neither integer, node nor point, ends the solve without output; corners 2 and 3
                // follow the same rule.
                if (!DA.GetData(index++, ref goo1))
                    return;
                {
                    if (goo1 is GH_Integer)
                        node1ID = ((GH_Integer)goo1).Value;
                    else if (goo1 is GH_Node)
                        node1ID = ((GH_Node)goo1).Value.ID;
                    else if (GH_Convert.ToPoint3d(goo1, ref pt, GH_Conversion.Both))
                        p1 = pt;
                    else
                        return;
                }

                if (!DA.GetData(index++, ref goo2))
                    return;
                {
                    if (goo2 is GH_Integer)
                        node2ID = ((GH_Integer)goo2).Value;
                    else if (goo2 is GH_Node)
                        node2ID = ((GH_Node)goo2).Value.ID;
                    else if (GH_Convert.ToPoint3d_Primary(goo2, ref pt) || GH_Convert.ToPoint3d_Secondary(goo2, ref pt))
                        p2 = pt;
                    else
                        return;
                }

                if (!DA.GetData(index++, ref goo3))
                    return;
                {
                    if (goo3 is GH_Integer)
                        node3ID = ((GH_Integer)goo3).Value;
                    else if (goo3 is GH_Node)
                        node3ID = ((GH_Node)goo3).Value.ID;
                    else if (GH_Convert.ToPoint3d_Primary(goo3, ref pt) || GH_Convert.ToPoint3d_Secondary(goo3, ref pt))
                        p3 = pt;
                    else
                        return;
                }

                // Unlike corners 1 to 3, a missing fourth corner is allowed: node4ID stays -4 and
                // p4 stays Unset. A fourth corner that is present but unreadable still ends the
                // solve.
                if (DA.GetData(index++, ref goo4))
                {
                    if (goo4 is GH_Integer)
                        node4ID = ((GH_Integer)goo4).Value;
                    else if (goo4 is GH_Node)
                        node4ID = ((GH_Node)goo4).Value.ID;
                    else if (GH_Convert.ToPoint3d_Primary(goo4, ref pt) || GH_Convert.ToPoint3d_Secondary(goo4, ref pt))
                        p4 = pt;
                    else
                        return;
                }
                GH_Number ghAngle = null;
                // An unconnected angle is treated as 0 degrees.
                if (!DA.GetData(index++, ref ghAngle))
                    ghAngle = new GH_Number(0);
                bool force = false;
                IStructFiniteElement element2 = null;
                // force is fixed false, so every element made here gets mDummy = false.
                StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts() { mDummy = force };
                // allocateFE can also hand back a second element through element2; either result
                // may be null, and each non-null one is output and recorded.
                IStructFiniteElement fe = valroLixUtil.allocateFE(propID, node1ID, node2ID, node3ID, node4ID, p1, p2, p3, p4, null, Vector3d.Unset, ghAngle.Value, ref element2, atts, true);
                if (fe != null)
                {
                    DA.SetData(0, new GH_FiniteElem(fe));
                    mExistData.Add(fe.ID);
                }
                // Both IDs go into mExistData so that ClearData releases each of them.
                if (element2 != null)
                {
                    DA.SetData(0, new GH_FiniteElem(element2));
                    mExistData.Add(element2.ID);

                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{46148eb7-1aa4-4d7e-9c6c-cb2160dd6d99}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mAddFE; }
        }
    }
}
