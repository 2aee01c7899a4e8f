/*
 * Holds one StructureArray per kind of model object. The arrays are created, emptied and copied by
 * reflection over the class's non-public instance fields of type StructureArray<>, so a new field
 * of that type is covered by the constructor, Reset, CopyFrom and DeleteRhinoObject without naming
 * it there. Nodes are found by nearest distance within a tolerance or else added. Members, area
 * elements and lines are registered on their end nodes when added through this class and
 * unregistered when removed through it, so node back-references stay consistent only if changes go
 * through these methods. The trailing properties expose the same arrays under other names.
 */
using System;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The registry of one model: every numbered collection, node merging within tolerance, and the
    /// names (Collections, ModelContext.mModel, mCollections, mSpaceGassInterface, ...) it is seen under.
    /// </summary>
    public class ModelCollections
    {
        /// <summary>
        /// Passed to every array as it is created.
        /// </summary>
        internal StructureAnalysisModel mOwner;
        /// <summary>
        /// Tolerance used by FindOrAddNode; CopyFrom takes it from the source.
        /// </summary>
        internal double NodeTolerance;
        internal StructureArray<StructNode> Nodes, Points, MasterNodeSet;
        internal StructureArray<Member> Members;
        internal StructureArray<AreaElement> AreaElements;
        internal StructureArray<StructLine> Lines;
        internal StructureArray<StructLoad> Loads;
        internal StructureArray<LumpedMassLoad> MassLoads;
        internal StructureArray<StructLoadCase> LoadCases;
        internal StructureArray<StructLoadCaseCombination> CaseCombinations;
        internal StructureArray<LoadCaseGroup> LoadCaseGroups;
        internal StructureArray<StructAnalysisCase> AnalysisCases;
        internal StructureArray<StructTask> Tasks;
        internal StructureArray<SGSect> Sections;
        internal StructureArray<StructMaterial> Materials;
        internal StructureArray<Struct2DProp> Props2D;
        internal StructureArray<StructPropSpring> Springs;
        internal StructureArray<StructList> Lists;
        internal StructureArray<SGFilter> Filters;
        internal StructureArray<StructConstraint> Constraints;
        internal StructureArray<RigidLink> RigidLinks;
        internal StructureArray<SteelBeamDesign> SteelDesigns;
        internal StructureArray<UserVehicle> Vehicles;
        internal StructureArray<PathVehicle> Paths;
        internal StructureArray<PathLoad> PathLoads;
        internal StructureArray<Alignment> Alignments;
        internal StructureArray<SGMovingLoadScenario> MovingLoadScenarios;
        internal StructureArray<SGUserVehiclePressureLoad> VehiclePressureLoads;
        internal StructureArray<StructAxis> Axes;
        internal StructureArray<StructGridLine> GridLines;
        internal StructureArray<StructGridPlane> GridPlanes;
        internal StructureArray<BuildingStory> Storeys;
        internal StructureArray<StructArea> Areas;
        internal StructureArray<StructPolyLine> PolyLines;

        internal ModelCollections(StructureAnalysisModel owner, double tol)
        {
            mOwner = owner;
            NodeTolerance = tol;
            // Each array field gets a fresh instance through a constructor taking (owner, 0).
            foreach (var f in Arrays())
                f.SetValue(this, Activator.CreateInstance(f.FieldType, owner, 0));
            // Combinations are load cases and lumped masses are loads: one storage under both names.
            CaseCombinations = new StructureArray<StructLoadCaseCombination>(owner, LoadCases.mItems);
            MassLoads = new StructureArray<LumpedMassLoad>(owner, Loads.mItems);
        }
        System.Collections.Generic.IEnumerable<System.Reflection.FieldInfo> Arrays()
        {
            // Only fields whose type is a constructed StructureArray<> are selected. The alias
            // properties below are not fields, and mOwner and NodeTolerance fail the type test.
            return GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(StructureArray<>));
        }
        /// <summary>Empties every collection; with deleteObjects their drawings are deleted too.</summary>
        internal void Reset(bool deleteObjects)
        {
            foreach (var f in Arrays())
            {
                // Each item that is a StructObj has deleteObj called against the active document
                // before its collection is cleared.
                if (deleteObjects)
                    foreach (object o in (System.Collections.IEnumerable)f.GetValue(this))
                        (o as StructObj)?.deleteObj(RhinoDoc.ActiveDoc);
                // Clear is looked up by name on the field's type, since the element type differs
                // per field.
                f.FieldType.GetMethod("Clear").Invoke(f.GetValue(this), null);
            }
        }
        /// <summary>Takes every object of another registry into the same numbers (objects are shared).</summary>
        internal void CopyFrom(ModelCollections src)
        {
            NodeTolerance = src.NodeTolerance;
            // CopyFrom is invoked on each array with the source registry's array from the same
            // field.
            foreach (var f in Arrays())
                f.FieldType.GetMethod("CopyFrom").Invoke(f.GetValue(this), new object[] { f.GetValue(src) });
        }

        /// <summary>
        /// Returns the node within tol of pt, or adds a new one at the lowest free number from id on.
        /// A negative tol never merges. id is left at the number of the node returned.
        /// </summary>
        internal StructNode AllocateNode(Point3d pt, ref int id, double tol, out bool added) { return Allocate(Nodes, pt, ref id, tol, out added); }
        /// <summary>
        /// Points is a separate array, so a point never merges with a node, and the two are
        /// numbered apart.
        /// </summary>
        internal StructNode AllocatePoint(Point3d pt, ref int id, double tol, out bool added) { return Allocate(Points, pt, ref id, tol, out added); }
        /// <summary>
        /// Reads NodeTolerance at the time of the call.
        /// </summary>
        internal StructNode FindOrAddNode(Point3d pt, ref int id, out bool added) { return Allocate(Nodes, pt, ref id, NodeTolerance, out added); }
        /// <summary>
        /// Scans every node and keeps the closest one within tol; on a tie the first one found
        /// stays, because the test is strictly less. Example: with tol 0.01 and nodes at 0.008 and
        /// 0.004 from pt, the 0.004 node is returned, added stays false and id becomes its number.
        /// With tol 0, only an exactly coincident node merges.
        /// </summary>
        StructNode Allocate(StructureArray<StructNode> nodes, Point3d pt, ref int id, double tol, out bool added)
        {
            added = false;
            if (tol >= 0)
            {
                StructNode near = null;
                double best = double.MaxValue;
                foreach (StructNode n in nodes)
                {
                    double d = n.RhinoPosition.DistanceTo(pt);
                    if (d <= tol && d < best) { best = d; near = n; }
                }
                if (near != null) { id = near.mID; return near; }
            }
            // id is raised to at least 1 before NextId; the number it returns goes to the new node
            // and back to the caller.
            id = nodes.NextId(Math.Max(1, id));
            StructNode node = new StructNode(id, pt);
            nodes.Add(node);
            added = true;
            return node;
        }
        internal void AddNode(StructNode n) { Nodes.Add(n); }
        internal void AddPoint(StructNode n) { Points.Add(n); }
        /// <summary>
        /// Sequence is decremented on each call and Release is called only when it reaches zero or
        /// below, so a node shared by several users survives until its last removal.
        /// </summary>
        internal void RemoveNode(StructNode n) { if (--n.Sequence <= 0) Nodes.Release(n.mID, false); }
        internal void RemovePoint(StructNode n, bool deleteObj) { Points.Release(n.mID, deleteObj); }
        /// <summary>Calls f on each node of ids that exists.</summary>
        void OnNodes(int[] ids, Action<StructNode> f)
        {
            // A null id array, or an id with no node, is skipped rather than failing.
            if (ids != null)
                foreach (int i in ids)
                    if (Nodes[i] != null) f(Nodes[i]);
        }
        /// <summary>Adds a member and records it on its end nodes.</summary>
        internal void AddMember(Member m)
        {
            // A null member is ignored and nothing is registered.
            if (m == null) return;
            Members.Add(m);
            OnNodes(m.mNodes, n => n.AddMemberId(m.mID));
        }
        internal void RemoveMember(Member m, bool deleteObj)
        {
            Members.Release(m.mID, deleteObj);
            OnNodes(m.mNodes, n => n.RemoveMemberId(m.mID));
        }
        internal void AddArea(AreaElement e)
        {
            if (e == null) return;
            AreaElements.Add(e);
            OnNodes(e.mNodes, n => n.AddElementId(e.mID));
        }
        internal void RemoveArea(AreaElement e, bool deleteObj)
        {
            AreaElements.Release(e.mID, deleteObj);
            OnNodes(e.mNodes, n => n.RemoveElementId(e.mID));
        }
        internal void AddLine(StructLine l)
        {
            Lines.Add(l);
            // Unlike members and areas, the nodes record the line object itself rather than its
            // number.
            OnNodes(l.mNodeIds, n => n.AddLine(l));
        }
        internal void RemoveCurve(int id)
        {
            // An unknown id leaves everything unchanged.
            StructLine l = Lines[id];
            if (l == null) return;
            OnNodes(l.mNodeIds, n => n.RemoveLine(l));
            // Always releases with true, whereas member and area removal pass the caller's flag.
            Lines.Release(id, true);
        }
        /// <summary>Deletes the document object and frees the model object drawn by it.</summary>
        internal void DeleteRhinoObject(RhinoDoc doc, Guid uuid)
        {
            // Linear scan over every collection for the model object whose Guid matches.
            foreach (var f in Arrays())
                foreach (object o in (System.Collections.IEnumerable)f.GetValue(this))
                {
                    StructObj so = o as StructObj;
                    if (so == null || so.Guid != uuid) continue;
                    // Members, areas and lines go through their removal methods so their end nodes
                    // forget them; any other kind is released directly through reflection.
                    if (so is Member) RemoveMember((Member)so, false);
                    else if (so is AreaElement) RemoveArea((AreaElement)so, false);
                    else if (so is StructLine) RemoveCurve(so.mID);
                    else f.FieldType.GetMethod("Release").Invoke(f.GetValue(this), new object[] { so.mID, false });
                    // The document object is deleted only when a model object matched; a null doc
                    // skips this step.
                    doc?.Objects.Delete(uuid, true);
                    // Stops at the first match, so enumeration does not continue over the
                    // collection just changed.
                    return;
                }
        }

        // ModelContext.mModel / mStructureModel / mAnalysisModel / mSpaceGassInterface names.
        internal StructureArray<StructNode> mNodes { get { return Nodes; } }
        /// <summary>
        /// mElements and mMembers both return the same Members array.
        /// </summary>
        internal StructureArray<Member> mElements { get { return Members; } }
        internal StructureArray<Member> mMembers { get { return Members; } }
        internal StructureArray<AreaElement> mPanels { get { return AreaElements; } }
        internal StructureArray<StructLoadCase> mLoadCases { get { return LoadCases; } }
        internal StructureArray<StructLoadCaseCombination> mLoadCaseCombinations { get { return CaseCombinations; } }
        internal StructureArray<StructAxis> mAxes { get { return Axes; } }
        internal StructureArray<Struct2DProp> mProperties2D { get { return Props2D; } }
        internal StructureArray<StructMaterial> mMaterials { get { return Materials; } }
        internal StructureArray<StructLoad> mStructLoads { get { return Loads; } }
        /// <summary>
        /// Despite its name, this returns the node tolerance as a number.
        /// </summary>
        internal double mSettings { get { return NodeTolerance; } }
        // mCollections names.
        internal StructureArray<SGSect> sections { get { return Sections; } }
        internal StructureArray<StructMaterial> materials { get { return Materials; } }
        internal StructureArray<UserVehicle> userVehicles { get { return Vehicles; } }
        internal StructureArray<SGUserVehiclePressureLoad> userVehiclePressures { get { return VehiclePressureLoads; } }
        internal StructureArray<PathVehicle> pathVehicles { get { return Paths; } }
        internal StructureArray<PathLoad> pathLoads { get { return PathLoads; } }
        internal StructureArray<SGMovingLoadScenario> bridges { get { return MovingLoadScenarios; } }
        // mLoadBook / mStructLoad_Database names.
        internal T getByID<T>(int id) where T : class { return LoadCases[id] as T; }
        internal StructureArray<StructLoadCase> mAggregateLoadCases { get { return LoadCases; } }
        internal StructureArray<StructLoadCaseCombination> mAggregateLoadCombinations { get { return CaseCombinations; } }
    }
}
