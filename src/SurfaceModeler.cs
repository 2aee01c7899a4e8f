/*
 * Turns the node-and-member graph of a structural analysis model into surface data. Compute builds
 * one ENode per model node and links nodes with edges taken from members. The loop walkers then
 * trace closed loops of edges to make planar Breps, meshes, edge surfaces, joined curves and beam
 * or nodal loads. Each walker starts with ClearVisitedFlags and marks each directed edge Visited
 * as it passes, so a loop is traced once; loops longer than MaxRingSize are dropped, or marked
 * Boundary in CreateLoopBreps. CreateLoopBreps must run before CreateNodeLoads and
 * ComputeNodeCurvature, because it stores face centroids in mPoints and fills BoundaryNodes;
 * CreateNodeLoads then sets mDirectionInto, which GetOffsetPoints reads.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino;
using Rhino.Commands;
using Rhino.Input;
using Rhino.Input.Custom;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using Export;
using ZenviNia.Structure.Models;
using ZenviNia.Structure.Elements;
using ZenviNia.Geometry;
using ZenviNia.Structure.StructLoads;

internal class SurfaceModeler{
    internal Polyline Outline;
    /// <summary>
    /// Optional curve picked in PromptOptions; when set, CreateNodeLoads replaces the boundary
    /// midpoints and the corner point of each open-edge node with their closest points on this
    /// curve.
    /// </summary>
    internal Curve SelectedCurve;
    internal ENode PivotElement;
    internal int Depth;
    internal StructureAnalysisModel Model;
    internal bool IncludeAllMembers;
    internal Plane WorkPlane;
    /// <summary>
    /// Set when Compute starts; every loop walker calls Compute itself while this is false.
    /// </summary>
    internal bool IsTopologyBuilt;
    internal bool PickNodes;
    internal bool PickCurve;
    /// <summary>
    /// When true, Compute also runs an extra intersection sweep and links dangling nodes through
    /// OrientDrapeSubGraph before the main sweep.
    /// </summary>
    internal bool ComputeClusters;
    /// <summary>
    /// Upper bound on the edges in a loop: the walkers drop longer loops, CreateLoopBreps marks
    /// them Boundary, and it also caps the walk length in OrientDrapeSubGraph.
    /// </summary>
    internal double MaxRingSize;
    /// <summary>
    /// Indexed by model node index, so slots for absent node indices stay null, and every consumer
    /// skips null entries. Compute replaces the whole array.
    /// </summary>
    internal StructureArray<ENode> NodeElements=new StructureArray<ENode>(null, 0);
    /// <summary>
    /// CreateLoopBreps adds every node of a rejected loop, once per rejected loop the node lies on,
    /// so a node can appear more than once; ComputeNodeCurvature searches this list for the nearest
    /// boundary node.
    /// </summary>
    internal List<ENode> BoundaryNodes=new List<ENode>();
    /// <summary>
    /// Starting value of the tolerance option in PromptOptions, overwritten by what the user enters
    /// there.
    /// </summary>
    internal double UnitScale=1 * ZenviNia.SolviFen.SolviFen.mScaleToCAD;

    /// <summary>
    /// Wraps an existing model directly, so Compute reads that model's own node and member tables;
    /// rec becomes MaxRingSize. With build false, the first walker builds the topology.
    /// </summary>
    internal SurfaceModeler(StructureAnalysisModel str, bool includeAll, bool build, bool clusters, int rec){
        Model=str; IncludeAllMembers=includeAll; ComputeClusters=clusters; MaxRingSize=rec;
        if (build)
            Compute();
    }
    /// <summary>
    /// Builds a private model from the given beams only. Each member is copied with the Member copy
    /// constructor, and its two end nodes are copied across when the new model has no node at that
    /// index, so an end node shared by several beams is copied once.
    /// </summary>
    internal SurfaceModeler(List<IStructBeam> beams, StructureAnalysisModel structModel, bool includeAll, bool build, bool clusters, int rec){
        Model=new StructureAnalysisModel(structModel.mSpaceGassInterface.mSettings);
        IncludeAllMembers=includeAll; MaxRingSize=rec; ComputeClusters=clusters;
        for (int i = 0; i < beams.Count; i++){
            // The beam's ID is used directly as the member index in the source model.
            Member member = structModel.mSpaceGassInterface.mMembers[beams[i].ID];
            member = new Member(member);
            int id = member.mNode[0];
            if (Model.mSpaceGassInterface.mNodes[id] == null){
                StructNode node = new StructNode(structModel.mSpaceGassInterface.mNodes[id]);
                Model.mSpaceGassInterface.mNodes.Add(node);
            }
            id = member.mNode[1];
            if (Model.mSpaceGassInterface.mNodes[id] == null){
                StructNode node = new StructNode(structModel.mSpaceGassInterface.mNodes[id]);
                Model.mSpaceGassInterface.mNodes.Add(node);
            }
            Model.mSpaceGassInterface.mMembers.Add(member);
        }
        if (build)
            Compute();
    }

    /// <summary>
    /// Shows a command-line option prompt, then optionally asks for a boundary curve and up to two
    /// seed nodes, and finally rebuilds the topology with Compute.
    /// </summary>
    internal void PromptOptions(){
        OptionDouble tolerance = new OptionDouble(UnitScale);
        GetOption go = new GetOption();
        int otol = go.AddOptionDouble(StringTable.GetString(21764), ref tolerance);
        OptionToggle holes = new OptionToggle(PickCurve, StringTable.GetString(23249), StringTable.GetString(23074));
        OptionToggle orient = new OptionToggle(PickNodes, StringTable.GetString(23085), StringTable.GetString(23095));
        int thandle = go.AddOptionToggle(StringTable.GetString(23103), ref holes );
        int ohandle = go.AddOptionToggle(StringTable.GetString(23085), ref orient);
        GetResult res = go.Get();
        // Get returns Option each time the user changes a value, so this keeps prompting until Get
        // returns anything else. The option values are read only after that.
        while (res == GetResult.Option){
            res = go.Get();
        }
        PickCurve = holes.CurrentValue;
        PickNodes = orient.CurrentValue;
        UnitScale = tolerance.CurrentValue;
        // SelectedCurve is set only when the pick succeeds; a cancelled pick leaves it as it was.
        if (PickCurve){
            GetObject getCurve = new GetObject();
            getCurve.DisablePreSelect();
            getCurve.SetCommandPrompt(StringTable.GetString(23045));
            getCurve.GeometryFilter = ObjectType.Curve;
            getCurve.Get();
            if (getCurve.CommandResult() == Rhino.Commands.Result.Success){
                SelectedCurve = getCurve.Object(0).Curve();
            }
        }
        List<int> faceSeedNode = new List<int>();
        if (PickNodes){
            GetObject getObject = new GetObject();
            getObject.SetCommandPrompt(StringTable.GetString(23140));
            getObject.GeometryFilter = ObjectType.Point;
            getObject.Get();
            if (getObject.CommandResult() == Rhino.Commands.Result.Success){
                // The user string stored under StructureAnalysisModel.UserStringKey is parsed back
                // into a node of Model, and that node's index is recorded.
                string userString = getObject.Object(0).Object().Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
                StructNode node = StructNode.Parse(Model, userString);
                faceSeedNode.Add(node.mIndex);
                // Preselection is disabled only before the second pick, so a point already
                // selected before the command can serve as the first seed.
                getObject.DisablePreSelect();
                getObject.SetCommandPrompt(StringTable.GetString(23106));
                getObject.Get();
                if (getObject.CommandResult() == Rhino.Commands.Result.Success){
                    userString = getObject.Object(0).Object().Attributes.GetUserString(StructureAnalysisModel.UserStringKey);
                    node = StructNode.Parse(Model, userString);
                    faceSeedNode.Add(node.mIndex);
                }
            }
        } 
        // Rebuilds NodeElements from scratch, discarding edges and direction states left by
        // earlier walks.
        Compute(); 
    }
    /// <summary>
    /// Builds the graph. It creates one ENode per model node, adds an edge pair for each member
    /// (both directions, tagged with the member index), optionally runs the cluster pass, and ends
    /// with a breadth-first sweep over GetIntersections. Always returns true.
    /// </summary>
    private bool Compute(){
        IsTopologyBuilt = true;
        int last = Model.mSpaceGassInterface.mNodes.Last;
        // Sized last + 1 so node indices map straight to slots; slot 0 is filled here, although
        // the loop walkers start at 1.
        NodeElements = new StructureArray<ENode>(null, last + 1);
        for (int i = 0; i <= last; i++){
            StructNode node1 = Model.mSpaceGassInterface.mNodes[i];
            if (node1 != null)
                NodeElements[i] = new ENode(node1.mIndex, node1.RhinoPosition);
        }
        int lastmem = Model.mSpaceGassInterface.mMembers.Last;
        for (int i = 1; i <= lastmem; i++){
            Member member = Model.mSpaceGassInterface.mMembers[i];
            if (member == null) continue;
            // Members flagged mRotate stay out of the graph unless IncludeAllMembers is set.
            if (member.mRotate && !IncludeAllMembers) continue;
            int end = 1;
            // For a 3D member each consecutive pair of its nodes gets an edge, and end is left at
            // the last node position; a plain member keeps end at 1. Example: a 3D member with
            // nodes [4, 7, 9] adds 4–7 and 7–9 here, then 4–9 below.
            if (member.Is3D()){
                for (end = 0; end < member.mNode.Length - 1; end++){
                    ENode n1 = NodeElements[member.mNode[end]];
                    ENode n2 = NodeElements[member.mNode[end + 1]];
                    if (n1 != null && n2 != null){
                        n1.AddEdge(n2, member.mIndex);
                        n2.AddEdge(n1, member.mIndex);
                    }
                }
            }
            // Joins the member's first node to mNode[end]: the two ends of a plain member, or the
            // first and last node of a 3D member. For a two-node 3D member the same pair is passed
            // to AddEdge twice.
            ENode en1 = NodeElements[member.mNode[0]];
            ENode en2 = NodeElements[member.mNode[end]];
            if (en1 != null && en2 != null){
                en1.AddEdge(en2, member.mIndex);
                en2.AddEdge(en1, member.mIndex);
            }
        }
        lastmem = NodeElements.Last;
        List<int> count = new List<int>();
        List<int> inter = null;
        string warning = "";
        if (ComputeClusters){
            // Breadth-first sweep. count is a growing work list that the j loop reads while
            // appending to it, and Contains keeps each index in it once. Nodes already flagged
            // mCrossed are skipped both as seeds and when expanded.
            for (int i = 0; i <= lastmem; i++){
                ENode n = NodeElements[i];
                if (n == null || n.mCrossed) continue;
                inter = n.GetIntersections();
                if (inter == null) continue;
                count.AddRange(inter);
                // count is never cleared, so each new seed rescans, from position 0, every index
                // gathered by earlier seeds.
                for (int j = 0; j < count.Count; j++){
                    n = NodeElements[count[j]];
                    if (n == null || n.mCrossed) continue;
                    inter = n.GetIntersections();
                    if (inter == null) continue;
                    for (int k = 0; k < inter.Count; k++)
                        if (!count.Contains(inter[k]))
                            count.Add(inter[k]);
                }
            }
            // Each node with exactly one edge is passed to OrientDrapeSubGraph to be linked to
            // another dangling node, and every node's mCrossed flag is reset so the sweep below
            // starts afresh.
            for (int i = 0; i <= lastmem; i++){
                ENode n = NodeElements[i];
                if (n != null){
                    if(n.mEdge.Count==1)
                        warning += OrientDrapeSubGraph(n, 0);
                    n.mCrossed = false;
                }
            }
            warning += StringTable.GetString(23443);
        }
        // Repeats the intersection sweep, reusing the count list from the cluster pass when that
        // pass ran.
        for (int i = 0; i <= lastmem; i++){
            ENode n = NodeElements[i];
            if (n == null || n.mCrossed) continue;

            inter = n.GetIntersections();
            if (inter == null) continue;
            count.AddRange(inter);
            for (int j = 0; j < count.Count; j++){
                n = NodeElements[count[j]];
                if (n == null || n.mCrossed) continue;
                inter = n.GetIntersections();
                if (inter == null) continue;
                for (int k = 0; k < inter.Count; k++){
                    if (!count.Contains(inter[k]))
                    count.Add(inter[k]);
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Starts at a node with a single edge and steps along the graph, each time taking the edge
    /// FindEdge returns for the node just left. The walk stops at a node with at most one edge or
    /// after MaxRingSize steps. If it ends at a different node within the limit, that node is
    /// processed first, then the two are joined both ways. The node is marked mOpen, and the text
    /// returned lists the processed node indices.
    /// </summary>
    private string OrientDrapeSubGraph(ENode node, int lastId){
        string warning="";
        // edge is the slot FindEdge returns on the neighbour for the dangling node; the walk
        // begins along that slot of the neighbour.
        int edge = node.mEdge[0].mNode.FindEdge(node.mIndex);
        int iter = 1;
        ENode n = node.mEdge[0].mNode.mEdge[edge].mNode;
        ENode ls = node.mEdge[0].mNode;
        // iter counts from 1. With MaxRingSize 4 the loop takes at most four steps, and once iter
        // passes the limit no link is made, even if the last step reached a dangling node.
        while (n.mEdge.Count > 1 && iter <= MaxRingSize){
            iter++;
            edge = n.FindEdge(ls.mIndex);
            ls = n;
            n = n.mEdge[edge].mNode;
        }
        if (n.mIndex != node.mIndex && iter <= MaxRingSize){
            // lastId carries the first dangling node of the chain (0 on the top call), so the
            // recursive call does not recurse back into it. When lastId is 0, the current node's
            // index is passed on instead.
            if (n.mIndex != lastId){
                if (lastId > 0){
                    warning= OrientDrapeSubGraph(n, lastId);
                }else{
                    warning=OrientDrapeSubGraph(n, node.mIndex);
                }
            }
            // The link is added in both directions and tagged with member index 0 rather than a
            // member from the model.
            node.AddEdge(n, 0);
            n.AddEdge(node, 0);
        }
        node.mOpen = true;
        return warning+ node.mIndex.ToString()+StringTable.GetString(22716);
    }
    /// <summary>
    /// Resets Visited directions to Unvisited for indices from 1 upward. Boundary directions set by
    /// CreateLoopBreps are kept, so later walks never start a loop on one. Always returns true.
    /// </summary>
    internal bool ClearVisitedFlags(){
        int last = NodeElements.Last + 1;
        for (int i = 1; i < last; i++){
            ENode node = NodeElements[i];
            if (node == null) continue;
            int n = node.mEdge.Count;
            for (int j = 0; j < n; j++)
                if (node.mDirection[j] == EdgeState.Visited)
                    node.mDirection[j] = EdgeState.Unvisited;
        }
        return true;
    }
    /// <summary>
    /// Linear scan for the non-null node nearest pt; returns null when NodeElements holds none.
    /// </summary>
    private ENode GetClosestNode(Point3d pt){
        double dist = -1;
        ENode node = null;
        for (int i = 0; i < NodeElements.Last + 1; i++){
            if (NodeElements[i] == null)
                continue;
            if (node == null || pt.DistanceTo(NodeElements[i].RhinoPosition) < dist){
                node = NodeElements[i];
                dist = pt.DistanceTo(NodeElements[i].RhinoPosition);
            }
        }
        return node;
    }
    /// <summary>
    /// Same scan over BoundaryNodes, with -1 marking that no node has been found yet; returns null
    /// when the list holds no non-null node.
    /// </summary>
    private ENode GetClosestOutNode(Point3d pt){
        double dist = -1;
        ENode node = null;
        for (int i = 0; i < BoundaryNodes.Count; i++){
            if (BoundaryNodes[i] == null)
                continue;
            if (dist == -1 || pt.DistanceTo(BoundaryNodes[i].RhinoPosition) < dist){
                node = BoundaryNodes[i];
                dist = pt.DistanceTo(BoundaryNodes[i].RhinoPosition);
            }
        }
        return node;
    }
    /// <summary>
    /// Traces every face loop. Loops of 2 to MaxRingSize edges become planar Breps, and every other
    /// loop is marked as boundary. Each Brep's centroid is stored in mPoints at the direction slot
    /// each loop node used; CreateNodeLoads later takes it as that node's corner of the face.
    /// </summary>
    internal List<Brep> CreateLoopBreps(double planeTolerance){
        if (!IsTopologyBuilt)
            Compute();
        List<Brep> breps = new List<Brep>();
        ClearVisitedFlags();
        for (int i = 1; i < NodeElements.Last + 1; i++){
            ENode node = NodeElements[i];
            if (node == null)
                continue;
            int n = node.mEdge.Count;
            // Nodes with a single edge never start a loop, although walks may pass through them.
            if (n == 1) continue;
            for (int j = 0; j < n; j++){
                if (node.mDirection[j] != EdgeState.Unvisited) continue;
                List<ENode> nods = new List<ENode>();
                List<int> ins = new List<int>();
                List<Point3d> pts = new List<Point3d>();
                ENode prev = node;
                pts.Add(node.RhinoPosition);
                ENode n1 = node.mEdge[j].mNode;
                node.mDirection[j] = EdgeState.Visited;
                nods.Add(node);
                ins.Add(j);
                int num = 1;
                // The walk follows FindNextEdge from the node just left and stops only when it is
                // back at the start node. ins records the direction slot used at each node, in
                // step with nods.
                while (n1.mIndex != node.mIndex){
                    pts.Add(n1.RhinoPosition);
                    int idir = n1.FindNextEdge(prev.mIndex);
                    n1.mDirection[idir] = EdgeState.Visited;
                    nods.Add(n1);
                    ins.Add(idir);
                    prev = n1;
                    n1 = n1.mEdge[idir].mNode;
                    num++;
                }
                // Loops that are too long, such as the outer rim of a grid, or shorter than two
                // edges become boundary. Their directions become Boundary, so ClearVisitedFlags
                // won't reset them; their nodes are flagged mOpen and collected; and mNeighbours
                // gets each node's previous and next loop node, wrapping around. Example: loop A,
                // B, C gives A the neighbours C and B, and C the neighbours B and A.
                if (num > MaxRingSize || num <2){
                    for (int k = 0; k < nods.Count; k++){
                        ENode nd = nods[k];
                        nd.mDirection[ins[k]] = EdgeState.Boundary;
                        nd.mOpen = true;
                        BoundaryNodes.Add(nd);
                        if (k > 0)
                            nd.mNeighbours[0] = nods[k - 1];
                        else
                            nd.mNeighbours[0] = nods[nods.Count - 1];
                        if (k + 1 < nods.Count)
                            nd.mNeighbours[1] = nods[k + 1];
                        else
                            nd.mNeighbours[1] = nods[0];
                    }
                    continue;
                }
                // Closing the point list, fitting a plane and projecting each point onto it lets
                // CreatePlanarBreps accept slightly warped loops; planeTolerance is passed as its
                // tolerance.
                pts.Add(node.RhinoPosition);
                Plane plane = Plane.WorldXY;
                Plane.FitPlaneToPoints(pts, out plane);
                Polyline pl;
                for (int k = 0; k < pts.Count; k++)
                    pts[k] = plane.ClosestPoint(pts[k]);
                pl = new Polyline(pts);
                Brep[] br = Brep.CreatePlanarBreps(new CurveList(new Curve[] { new PolylineCurve(pl) }), planeTolerance);
                // Only the first Brep is used; if none is made, the loop's nodes keep their
                // earlier mPoints.
                if (br != null){
                    breps.Add(br[0]);
                    Point3d centre = AreaMassProperties.Compute(br[0]).Centroid;
                    for (int k = 0; k < nods.Count; k++)
                        nods[k].mPoints[ins[k]] = centre;
                }
            }
        }
        return breps;
    }
    /// <summary>
    /// Gives each node that is not open a 0–1 score from its distance to the nearest boundary node,
    /// then sets mMaxBent to the highest score among each node's neighbours. BoundaryNodes must be
    /// filled by CreateLoopBreps first. Returns false when the largest measured distance is 0.
    /// </summary>
    internal bool ComputeNodeCurvature(){
        int n = NodeElements.Last + 1;
        double max = 0;
        for (int i = 0; i < n; i++){
            ENode node = NodeElements[i];
            if (node == null || node.mOpen) continue;
            Point3d pt = node.RhinoPosition;
            double dist = GetClosestOutNode(pt).RhinoPosition.DistanceTo(pt);
            node.mMeanHeightDiffSquare = dist;
            if (dist > max)
                max = dist;
        }
        if (max == 0)
            return false;
        for (int i = 0; i < n; i++){
            ENode node = NodeElements[i];
            if (node == null) continue;
            // Normalises by the largest distance and squares the result: distance 2 with a maximum
            // of 4 gives 0.5, stored as 0.25. Open nodes, skipped above, are scaled here as well.
            node.mMeanHeightDiffSquare = node.mMeanHeightDiffSquare / max;
            node.mMeanHeightDiffSquare = node.mMeanHeightDiffSquare * node.mMeanHeightDiffSquare;
        }
        for (int i = 0; i < n; i++){
            ENode node = NodeElements[i];
            if (node == null) continue;
            int num = node.mEdge.Count;
            node.mMaxBent = 0;
            // mMaxBent takes the largest neighbour score, not the node's own; a node without edges
            // keeps 0.
            for (int j = 0; j < num; j++){
                double bend = node.mEdge[j].mNode.mMeanHeightDiffSquare;
                if (bend > node.mMaxBent){
                    node.mMaxBent = bend;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Returns one joined PolyCurve per loop of at most MaxRingSize edges, built by GetJoinedLoops.
    /// </summary>
    internal List<Curve> GetLoopCurves(double planeTol){
        return GetJoinedLoops(planeTol);
    }
    /// <summary>
    /// Builds a mesh with one vertex per node and faces from the traced loops. Triangles and quads
    /// are added directly, pentagons are split into a triangle and a quad, and hexagons into two
    /// quads; loops of any other size add no face.
    /// </summary>
    internal Mesh CreateMesh(double planeTol){
        Mesh mesh = new Mesh();
        if(!IsTopologyBuilt)
            Compute();
        ClearVisitedFlags();
        int n = NodeElements.Last + 1;
        // ids maps node index to vertex index; index 0 is skipped, so ids[0] stays 0.
        int[] ids = new int[n];
        for (int i = 1; i < n; i++){
            ENode en = NodeElements[i];
            if (en == null)
                continue;
            ids[i] = mesh.Vertices.Count;
            mesh.Vertices.Add(en.RhinoPosition);
        }
        for (int i = 1; i < n; i++){
            ENode node = NodeElements[i];
            if (node != null){
                int n1 = node.mEdge.Count;
                for (int j = 0; j < n1; j++){
                    List<int> faceLine = new List<int>();
                    if (node.mDirection[j] == EdgeState.Unvisited){
                        ENode n6 = node;
                        ENode n7 = node.mEdge[j].mNode;
                        node.mDirection[j] = EdgeState.Visited;
                        int num = 1;
                        List<Point3d> pts = new List<Point3d>();
                        pts.Add(node.RhinoPosition);
                        faceLine.Add(ids[node.mIndex]);
                        // At each node the walk takes and marks Visited the slot FindEdge returns
                        // for the node just left, so each directed edge is used by one loop only.
                        while (n7.mIndex != node.mIndex){
                            int n8 = n7.FindEdge(n6.mIndex);
                            n7.mDirection[n8] = EdgeState.Visited;
                            faceLine.Add(ids[n7.mIndex]);
                            pts.Add(n7.RhinoPosition);
                            n6 = n7;
                            n7 = n7.mEdge[n8].mNode;
                            num++;
                        }
                        if (num == 4)
                            mesh.Faces.AddFace(faceLine[0], faceLine[1], faceLine[2], faceLine[3]);
                        else if (num == 3)
                            mesh.Faces.AddFace(faceLine[0], faceLine[1], faceLine[2]);
                        else if (num == 5){
                            // Finds the shortest side. minEdge l names the side from pts[l-1] to
                            // pts[l], and 0 names the closing side from pts[4] to pts[0]. The
                            // chosen side decides which two vertices the branches below compare.
                            var minDist = pts[0].DistanceTo(pts[pts.Count - 1]);
                            var minEdge = 0;
                            for (var l = 1; l < pts.Count; l++){
                                var dist2 = pts[l].DistanceTo(pts[l - 1]);
                                if (dist2 < minDist){
                                    minDist = dist2;
                                    minEdge = l;
                                }
                            }
                            // The closing side pts[4]–pts[0] is shortest. The angles it subtends
                            // at pts[1] and pts[3] are compared, and the triangle is built on that
                            // side with whichever vertex sees it at the larger angle; the
                            // remaining vertices form a quad.
                            if (minEdge == 0){
                                var vec = pts[4] - pts[1];
                                var vec2 = pts[0] - pts[1];
                                var ang1 = BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2);
                                vec = pts[4] - pts[3];
                                vec2 = pts[0] - pts[3];
                                if (BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2) > ang1){
                                    mesh.Faces.AddFace(faceLine[0], faceLine[3], faceLine[4]);
                                    mesh.Faces.AddFace(faceLine[0], faceLine[1], faceLine[2], faceLine[3]);
                                }else{
                                    mesh.Faces.AddFace(faceLine[0], faceLine[1], faceLine[4]);
                                    mesh.Faces.AddFace(faceLine[1], faceLine[2], faceLine[3], faceLine[4]);
                                }
                            }else if (minEdge == 1){
                                var vec = pts[0] - pts[2];
                                var vec2 = pts[1] - pts[2];
                                var ang1 = BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2);
                                vec = pts[0] - pts[4];
                                vec2 = pts[1] - pts[4];
                                if (BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2) > ang1){
                                    mesh.Faces.AddFace(faceLine[1], faceLine[4], faceLine[0]);
                                    mesh.Faces.AddFace(faceLine[1], faceLine[2], faceLine[3], faceLine[4]);
                                }else{
                                    mesh.Faces.AddFace(faceLine[1], faceLine[2], faceLine[3]);
                                    mesh.Faces.AddFace(faceLine[3], faceLine[4], faceLine[0], faceLine[1]);
                                }
                            }else if (minEdge == 2){
                                var vec = pts[1] - pts[3];
                                var vec2 = pts[2] - pts[3];
                                var ang1 = BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2);
                                vec = pts[1] - pts[0];
                                vec2 = pts[2] - pts[0];
                                if (BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2) > ang1){
                                    mesh.Faces.AddFace(faceLine[2], faceLine[0], faceLine[1]);
                                    mesh.Faces.AddFace(faceLine[2], faceLine[3], faceLine[4], faceLine[0]);
                                }else{
                                    mesh.Faces.AddFace(faceLine[2], faceLine[3], faceLine[4]);
                                    mesh.Faces.AddFace(faceLine[4], faceLine[0], faceLine[1], faceLine[2]);
                                }
                            }else if (minEdge == 3){
                                var vec = pts[2] - pts[4];
                                var vec2 = pts[3] - pts[4];
                                var ang1 = BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2);
                                vec = pts[2] - pts[1];
                                vec2 = pts[3] - pts[1];
                                if (BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2) > ang1){
                                    mesh.Faces.AddFace(faceLine[3], faceLine[1], faceLine[2]);
                                    mesh.Faces.AddFace(faceLine[3], faceLine[4], faceLine[0], faceLine[1]);
                                }else{
                                    mesh.Faces.AddFace(faceLine[3], faceLine[4], faceLine[0]);
                                    mesh.Faces.AddFace(faceLine[0], faceLine[1], faceLine[2], faceLine[3]);
                                }
                            }else{
                                var vec = pts[3] - pts[0];
                                var vec2 = pts[4] - pts[0];
                                var ang1 = BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2);
                                vec = pts[3] - pts[2];
                                vec2 = pts[4] - pts[2];
                                if (BasicOpenNurbs.calcAngleBetweenVectors(vec, vec2) > ang1){
                                    mesh.Faces.AddFace(faceLine[4], faceLine[2], faceLine[3]);
                                    mesh.Faces.AddFace(faceLine[4], faceLine[0], faceLine[1], faceLine[2]);
                                }else{
                                    mesh.Faces.AddFace(faceLine[4], faceLine[0], faceLine[1]);
                                    mesh.Faces.AddFace(faceLine[1], faceLine[2], faceLine[3], faceLine[4]);
                                }
                            }
                        }else if (num == 6){
                            // Hexagon: the loop is closed and, if it isn't planar, projected onto
                            // a best-fit plane, so that CreatePlanarBreps can give a face whose
                            // centroid guides the split.
                            pts.Add(pts[0]);
                            PolylineCurve pc = new PolylineCurve(pts);
                            if (!pc.IsPlanar()){
                                Plane plane = Plane.WorldXY;
                                if (Plane.FitPlaneToPoints(pts, out plane) != PlaneFitResult.Failure){
                                    for (var ii = 0; ii < pts.Count; ii++)
                                        pts[ii] = plane.ClosestPoint(pts[ii]);
                                }
                                pc = new PolylineCurve(pts);
                            }
                            Brep[] br = Brep.CreatePlanarBreps((new CurveList(new Curve[] { pc })));
                            if (br != null && br.Length>0){
                                AreaMassProperties am = AreaMassProperties.Compute(br[0]);
                                if (am != null){
                                    Point3d centroid = am.Centroid;
                                    // Each long diagonal (0–3, 1–4, 2–5) is paired with a crossing
                                    // diagonal, and the long diagonal whose crossing point lies
                                    // nearest the centroid splits the hexagon into two quads. pc1
                                    // starts at diagonal 0–3 and keeps it when no later crossing
                                    // is closer.
                                    Line l1 = new Line(pts[0], pts[3]);
                                    Line l2 = new Line(pts[2], pts[4]);
                                    double dist = double.MaxValue;
                                    int pc1 = 0;
                                    double paramA, paramB;
                                    if (Rhino.Geometry.Intersect.Intersection.LineLine(l1, l2, out paramA, out paramB))
                                        dist = l1.PointAt(paramA).DistanceTo(centroid);
                                    l1 = new Line(pts[1], pts[4]);
                                    l2 = new Line(pts[3], pts[5]);
                                    if (Rhino.Geometry.Intersect.Intersection.LineLine(l1, l2, out paramA, out paramB)){
                                        var dist2 = l1.PointAt(paramA).DistanceTo(centroid);
                                        if (dist2 < dist){
                                            dist = dist2;
                                            pc1 = 1;
                                        }
                                    }
                                    l1 = new Line(pts[2], pts[5]);
                                    l2 = new Line(pts[4], pts[0]);
                                    if (Rhino.Geometry.Intersect.Intersection.LineLine(l1, l2, out paramA, out paramB)){
                                        var dist2 = l1.PointAt(paramA).DistanceTo(centroid);
                                        if (dist2 < dist)
                                            pc1 = 2;
                                    }
                                    if (pc1 == 0){
                                        mesh.Faces.AddFace(faceLine[0], faceLine[1], faceLine[2], faceLine[3]); 
                                        mesh.Faces.AddFace(faceLine[3], faceLine[4], faceLine[5], faceLine[0]); 
                                    }else if (pc1 == 1){
                                        mesh.Faces.AddFace(faceLine[1], faceLine[2], faceLine[3], faceLine[4]); 
                                        mesh.Faces.AddFace(faceLine[4], faceLine[5], faceLine[0], faceLine[1]); 
                                    }else if (pc1 == 2){
                                        mesh.Faces.AddFace(faceLine[2], faceLine[3], faceLine[4], faceLine[5]); 
                                        mesh.Faces.AddFace(faceLine[5], faceLine[0], faceLine[1], faceLine[2]); 
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return mesh;
    }
    /// <summary>
    /// GetLoopBreps, GetEdgeCurves and GetGeometry hand their arguments to the private builders
    /// below.
    /// </summary>
    internal List<Brep> GetLoopBreps(double tol, double minAngle, double maxAngle, double minEdge, double maxEdge, double max){
        return ToHoleBreps(tol, minAngle, maxAngle, minEdge, maxEdge, max);
    }
    internal List<Curve> GetEdgeCurves(double tol, double minAngle, double maxAngle, double minEdge, double maxEdge){
        return ToCurves(tol, minAngle, maxAngle, minEdge, maxEdge);
    }
    internal List<GeometryBase> GetGeometry(bool joinCurves, int sides, bool edge, double planeTol){
        return ToGeometries(joinCurves, sides, edge, planeTol);
    }
    private List<GeometryBase> ToGeometries(bool joinCurves, int sides, bool edge, double planeTol){
        return CollectLoopGeometry(joinCurves, sides, edge, planeTol);
    }
    /// <summary>
    /// Gathers member curves for each loop and passes each set to ExportPolylines.ProcessHoleCurve,
    /// keeping the results that are not null.
    /// </summary>
    private List<Curve> ToCurves(double tol, double minAngle, double maxAngle, double minEdge, double maxEdge){
        List<Curve> curve = new List<Curve>();
        var sp = ToPlanarPoints(tol, minAngle, minEdge);
        foreach (var p in sp){
            var hole = ExportPolylines.ProcessHoleCurve(p, tol, minAngle, minEdge, maxAngle, maxEdge);
            if (hole!= null) curve.Add(hole);
        }
        return curve;
    }
    /// <summary>
    /// Same flow as ToCurves, but each loop's curves are passed to ExportPolylines.ProcessHoleBrep,
    /// and the Breps that are not null are kept.
    /// </summary>
    private List<Brep> ToHoleBreps(double tol, double minAngle, double maxAngle, double minEdge, double maxEdge, double max){
        List<Brep> brep = new List<Brep>();
        var sp = ToPlanarPoints(tol, minAngle, maxEdge);
        for (var i = 0; i < sp.Count; i++){
            Brep br = ExportPolylines.ProcessHoleBrep(sp[i], tol, minAngle, maxEdge, maxAngle, minEdge, max);
            if (br != null) brep.Add(br);
        }
        return brep;
    }
    /// <summary>
    /// Gathers, for each traced loop, the member curves of its edges in walk order. The curves are
    /// the model's own objects, not duplicates, and loops longer than MaxRingSize are left out.
    /// </summary>
    private List<List<Curve>> ToPlanarPoints(double tol, double angle, double edge){
        if (!IsTopologyBuilt) Compute();
        ClearVisitedFlags();
        List<List<Curve>> curve = new List<List<Curve>>();
        int n = NodeElements.Last + 1;
        for (int i = 1; i < n; i++){
            ENode node = NodeElements[i];
            if (node == null) continue;
            int count = node.mEdge.Count;
            for (int j = 0; j < count; j++){
                if (node.mDirection[j] == EdgeState.Unvisited){
                    List<Curve> curves = new List<Curve>();
                    ENode n6 = node;
                    var startEdge = node.mEdge[j];
                    ENode n7 = startEdge.mNode;
                    node.mDirection[j] = EdgeState.Visited;
                    // Each edge carries the index of the member it came from, which selects the
                    // member's curve; curve direction is left as stored.
                    Curve c = Model.mSpaceGassInterface.mMembers[startEdge.mMemberIndex].mCurve;
                    int num = 1;
                    curves.Add(c);
                    while (n7.mIndex != node.mIndex){
                        int n8 = n7.FindEdge(n6.mIndex);
                        n7.mDirection[n8] = EdgeState.Visited;
                        c = Model.mSpaceGassInterface.mMembers[n7.mEdge[n8].mMemberIndex].mCurve;
                        curves.Add(c);
                        n6 = n7;
                        n7 = n7.mEdge[n8].mNode;
                        num++;
                    }
                    if (num <= MaxRingSize)
                        curve.Add(curves);
                }
            }
        }
        return curve;
    }
    /// <summary>
    /// Same walk as ToPlanarPoints, but each loop is joined into one PolyCurve.
    /// </summary>
    private List<Curve> GetJoinedLoops(double planeTol){
        if (!IsTopologyBuilt) Compute();
        ClearVisitedFlags();
        List<Curve> loops = new List<Curve>();
        int n = NodeElements.Last + 1;
        for (int i = 1; i < n; i++){
            ENode node = NodeElements[i];
            if (node == null) continue;
            int count = node.mEdge.Count;
            for (int j = 0; j < count; j++){
                if (node.mDirection[j] == EdgeState.Unvisited){
                    PolyCurve loop = new PolyCurve();
                    ENode n6 = node;
                    var startEdge = node.mEdge[j];
                    ENode n7 = startEdge.mNode;
                    node.mDirection[j] = EdgeState.Visited;
                    // The curve is duplicated before any Reverse, so the model member's curve is
                    // not changed. It is turned so its start is the end nearer the node the walk
                    // leaves, letting consecutive segments meet end to start.
                    Curve c = Model.mSpaceGassInterface.mMembers[startEdge.mMemberIndex].mCurve.DuplicateCurve();
                    int num = 1;
                    if (c.PointAtStart.DistanceTo(node.RhinoPosition) > c.PointAtEnd.DistanceTo(node.RhinoPosition))
                        c.Reverse();
                    loop.Append(c);
                    while (n7.mIndex != node.mIndex){
                        int n8 = n7.FindEdge(n6.mIndex);
                        n7.mDirection[n8] = EdgeState.Visited;
                        c = Model.mSpaceGassInterface.mMembers[n7.mEdge[n8].mMemberIndex].mCurve.DuplicateCurve();
                        if (c.PointAtStart.DistanceTo(n7.RhinoPosition) > c.PointAtEnd.DistanceTo(n7.RhinoPosition))
                            c.Reverse();
                        loop.Append(c);
                        n6 = n7;
                        n7 = n7.mEdge[n8].mNode;
                        num++;
                    }
                    if (num <= MaxRingSize)
                        loops.Add(loop);
                }
            }
        }
        return loops;
    }
    /// <summary>
    /// Calls AddLoopGeometry on every node from direction 0, with joinCurves as the initial add
    /// flag; with joinCurves false, the first loop reached from a start is only marked visited.
    /// </summary>
    private List<GeometryBase> CollectLoopGeometry(bool joinCurves, int sides, bool edge, double planeTol){
        if (!IsTopologyBuilt) Compute();
        ClearVisitedFlags();
        List<GeometryBase> geometry = new List<GeometryBase>();
        int n = NodeElements.Last + 1;
        for (int i = 1; i < n; i++){
            ENode node = NodeElements[i];
            if (node == null) continue;
            AddLoopGeometry(node, 0, joinCurves, sides, ref geometry, edge);
        }
        return geometry;
    }
    /// <summary>
    /// Recursive flood over loops. It traces the loop from edgeIndex, then recurses into each node
    /// of that loop at the slot after the one it arrived by, and finally into this node's next
    /// slot. The add flag flips at every hop, so only loops reached with add true produce geometry.
    /// A call returns at once when its start direction is no longer Unvisited, which ends the
    /// recursion.
    /// </summary>
    private void AddLoopGeometry(ENode node, int edgeIndex, bool add, int sides, ref List<GeometryBase> geometry, bool surfaces){
        if (node.mDirection[edgeIndex] != EdgeState.Unvisited)
            return;
        ENode prev = node;
        var startEdge = node.mEdge[edgeIndex];
        ENode next = startEdge.mNode;
        node.mDirection[edgeIndex] = EdgeState.Visited;
        List<ENode> nodes = new List<ENode>();
        List<int> starts = new List<int>();
        if (add){
            int num = 1;
            List<Curve> curves = new List<Curve>();
            curves.Add(Model.mSpaceGassInterface.mMembers[startEdge.mMemberIndex].mCurve);
            while (next.mIndex != node.mIndex){
                int k = next.FindEdge(prev.mIndex);
                nodes.Add(next);
                // starts records, for each node reached, the slot after the one used, wrapping
                // from the last slot to 0.
                if (k == next.mEdge.Count - 1)
                    starts.Add(0);
                else
                    starts.Add(k + 1);
                next.mDirection[k] = EdgeState.Visited;
                curves.Add(Model.mSpaceGassInterface.mMembers[next.mEdge[k].mMemberIndex].mCurve);
                prev = next;
                next = next.mEdge[k].mNode;
                num++;
            }
            if (num <= MaxRingSize){
                if (surfaces){
                    // Loops of up to four edges go straight to CreateEdgeSurface, which accepts
                    // two to four curves.
                    if (num < 5){
                        Brep brep = Brep.CreateEdgeSurface(curves);
                        if (brep != null)
                            geometry.Add(brep);
                    }else{
                        // Longer loops are grouped into four sides of num / 4 curves each, with
                        // the remainder given one extra curve per side from the first. Example: 7
                        // edges give sides of 2, 2, 2 and 1 curves. Multi-curve sides are joined,
                        // and only the first joined piece is kept.
                        int remainder;
                        int perSide = Math.DivRem(num, 4, out remainder);
                        List<Curve> sideCurves = new List<Curve>();
                        int index = 0;
                        for (int s = 0; s < 4; s++){
                            int segments = perSide;
                            if (s < remainder)
                                segments++;
                            if (segments < 2)
                                sideCurves.Add(curves[index++]);
                            else{
                                List<Curve> join = new List<Curve>();
                                for (int t = 0; t < segments; t++)
                                    join.Add(curves[index++]);
                                sideCurves.Add(Curve.JoinCurves(join)[0]);
                            }
                        }
                        Brep brep = Brep.CreateEdgeSurface(sideCurves);
                        if (brep != null)
                            geometry.Add(brep);
                    }
                }else{
                    // Without surfaces, the loop's curves are joined and the first resulting curve
                    // is kept.
                    geometry.Add(Curve.JoinCurves(curves)[0]);
                }
            }
            for (int k = 0; k < nodes.Count; k++)
                AddLoopGeometry(nodes[k], starts[k], false, sides, ref geometry, surfaces);
        }else{
            while (next.mIndex != node.mIndex){
                int k = next.FindEdge(prev.mIndex);
                nodes.Add(next);
                if (k == next.mEdge.Count - 1)
                    starts.Add(0);
                else
                    starts.Add(k + 1);
                next.mDirection[k] = EdgeState.Visited;
                prev = next;
                next = next.mEdge[k].mNode;
            }
            for (int k = 0; k < nodes.Count; k++)
                AddLoopGeometry(nodes[k], starts[k], true, sides, ref geometry, surfaces);
        }
        if (edgeIndex == node.mEdge.Count - 1)
            AddLoopGeometry(node, 0, !add, sides, ref geometry, surfaces);
        else
            AddLoopGeometry(node, edgeIndex + 1, !add, sides, ref geometry, surfaces);
    }
    /// <summary>
    /// Adds, for each node with exactly four edges, a line of the given length along an estimated
    /// normal. Slots 0 and 2, and slots 1 and 3, are treated as opposite pairs, and each averaged
    /// vector is flipped to point up. Example: neighbours at (1,0,-0.1) and (-1,0,-0.1) from the
    /// node average to a vector along -Z, which is flipped to +Z. Always returns true.
    /// </summary>
    internal bool AddNormalLines(double length, RhinoDoc doc){
        int n = NodeElements.Last + 1;
        for (int i = 0; i < n; i++){
            ENode node = NodeElements[i];
            if (node == null || node.mEdge.Count != 4) continue;
            Point3d pt = node.RhinoPosition;
            Vector3d v1 = node.mEdge[0].mNode.RhinoPosition - pt;
            Vector3d v2 = node.mEdge[2].mNode.RhinoPosition - pt;
            Vector3d v3 = node.mEdge[1].mNode.RhinoPosition - pt;
            Vector3d v4 = node.mEdge[3].mNode.RhinoPosition - pt;
            v1.Unitize();
            v2.Unitize();
            v3.Unitize();
            v4.Unitize();
            Vector3d normal1 = (v1 + v2) / 2;
            Vector3d normal2 = (v3 + v4) / 2;
            normal1.Unitize();
            normal2.Unitize();
            if (normal1.Z < 0)
                normal1.Reverse();
            if (normal2.Z < 0)
                normal2.Reverse();
            Vector3d normal = (normal1 + normal2) / 2;
            normal.Unitize();
            if (normal.Z < 0)
                normal.Reverse();
            doc.Objects.AddCurve(new LineCurve(pt, pt + normal * length));
        }
        return true;
    }
    /// <summary>
    /// Alternative graph builder. Edges come from each node's member list through
    /// GetConnectedNodes. Each ENode also gets a plane fitted through the node and its neighbours,
    /// with the normal facing the centre of the nodes' bounding box.
    /// </summary>
    private void BuildFromNodePlanes(double tolerance){
        int last = Model.mSpaceGassInterface.mNodes.Last;
        NodeElements = new StructureArray<ENode>(null, last + 1);
        int i = 0;
        StructNode sn = null;
        // At least one node must exist, since sn is read right after this loop.
        for (; i <= last; i++){
            sn = Model.mSpaceGassInterface.mNodes[i];
            if (sn != null)
                break;
        }
        Point3d pt = sn.RhinoPosition;
        double minX = pt.X, maxX = pt.X, minY = pt.Y, maxY = pt.Y, minZ = pt.Z, maxZ = pt.Z;
        i++;
        for (; i <= last; i++){
            sn = Model.mSpaceGassInterface.mNodes[i];
            if (sn == null) continue;
            pt = sn.RhinoPosition;
            // else-if is enough because min and max start from the same first point, so one
            // coordinate can't move both limits.
            if (pt.X < minX)
                minX = pt.X;
            else if (pt.X > maxX)
                maxX = pt.X;
            if (pt.Y < minY)
                minY = pt.Y;
            else if (pt.Y > maxY)
                maxY = pt.Y;
            if (pt.Z < minZ)
                minZ = pt.Z;
            else if (pt.Z > maxZ)
                maxZ = pt.Z;
        }
        Point3d centre = new Point3d((minX + maxX) / 2, (minY + maxY) / 2, (minZ + maxZ) / 2);
        List<int>[] connected = new List<int>[last + 1];
        List<int>[] memberIndices = new List<int>[last + 1];
        for (i = 0; i <= last; i++){
            sn = Model.mSpaceGassInterface.mNodes[i];
            if (sn == null) continue;
            Point3d position = sn.RhinoPosition;
            int count = sn.memberIds.Count;
            List<int> others = new List<int>();
            List<int> members = new List<int>();
            for (int j = 0; j < count; j++){
                Member member = Model.mSpaceGassInterface.mMembers[sn.memberIds[j]];
                if (member == null) continue;
                // Neighbour ids are kept distinct, and members grows in step with others, so
                // members[j] is the member that first linked neighbour others[j].
                List<int> nodeIds = member.GetConnectedNodes(i);
                for (int k = 0; k < nodeIds.Count; k++){
                    if (!others.Contains(nodeIds[k])){
                        others.Add(nodeIds[k]);
                        members.Add(member.mIndex);
                    }
                }
            }
            connected[i] = others;
            memberIndices[i] = members;
            List<Point3d> points = new List<Point3d>();
            for (int j = 0; j < others.Count; j++){
                StructNode other = Model.mSpaceGassInterface.mNodes[others[j]];
                if (other == null) continue;
                Point3d otherPosition = other.RhinoPosition;
                if (otherPosition != Point3d.Unset)
                    points.Add(otherPosition);
            }
            points.Add(position);
            Plane plane;
            Plane.FitPlaneToPoints(points, out plane);
            // If stepping along +Z moves away from the centre, the plane is flipped, leaving its
            // normal pointing toward the bounding-box centre; the origin is then moved onto the
            // node.
            if (centre.DistanceTo(position + plane.ZAxis) > centre.DistanceTo(position - plane.ZAxis))
                plane.Flip();
            plane.Origin = position;
            ENode en = new ENode(i, position);
            en.mPlane = plane;
            NodeElements[i] = en;
        }
        for (i = 0; i <= last; i++){
            sn = Model.mSpaceGassInterface.mNodes[i];
            ENode en = NodeElements[i];
            if (sn == null) continue;
            List<int> others = connected[i];
            List<int> members = memberIndices[i];
            // Edges are added in a second pass, after every ENode exists, because InsertEdge takes
            // the neighbour's ENode object.
            for (int j = 0; j < others.Count; j++){
                ENode other = NodeElements[others[j]];
                en.InsertEdge(other, members[j]);
            }
        }
        last = NodeElements.Last;
        // mDirection is re-created with one slot more than the node has edges.
        for (i = 0; i <= last; i++){
            if (NodeElements[i] != null)
                NodeElements[i].mDirection = new EdgeState[NodeElements[i].mEdge.Count + 1];
        }
    }
    /// <summary>
    /// Computes a nodal load for each load definition and node from the node's tributary polygon.
    /// CreateLoopBreps runs first, so face centroids are in mPoints and open sides are marked
    /// Boundary. Each polygon is appended to seedCurve (which is cleared first) and its area to
    /// areas, and the node's upward-facing normal is stored in mDirectionInto.
    /// </summary>
    internal List<StructLoadNode> CreateNodeLoads(List<TribLoadDefinition> definitions, List<StructLoadCase> cases, Vector3d dir, bool manualdir, double factor, List<Curve> seedCurve, List<double> areas, double planeTol){
        CreateLoopBreps(planeTol);
        if (dir.IsValid)
            dir.Unitize();
        int last = NodeElements.Last;
        List<StructLoadNode> StructLoadItems = new List<StructLoadNode>();
        seedCurve.Clear();
        for (int i = 0; i <= last; i++){
            ENode node = NodeElements[i];
            if (node == null || node.mEdge.Count < 1) continue;
            List<Point3d> pnts = new List<Point3d>();
            Point3d pnt1 = node.RhinoPosition;
            int num = node.mEdge.Count;
            double area = 0d;
            // The polygon takes the stored face centroid for each interior slot. At a Boundary
            // slot it adds the midpoint of that edge, the node itself and the midpoint of the next
            // edge (wrapping to edge 0), or their closest points on SelectedCurve when one is set.
            // Example: with slots 0 and 1 and slot 0 Boundary, the points are the midpoint of edge
            // 0, the node, the midpoint of edge 1, then the centroid for slot 1.
            for (int j = 0; j < num; j++){
                if (node.mDirection[j] == EdgeState.Boundary){
                    Point3d point = node.mEdge[j].mNode.RhinoPosition;
                    Point3d mid = BasicOpenNurbs.calcMidPoint(pnt1, point);
                    if (SelectedCurve == null){
                        pnts.Add(mid);
                        pnts.Add(pnt1);
                    }else{
                        double option;
                        SelectedCurve.ClosestPoint(mid, out option);
                        pnts.Add(SelectedCurve.PointAt(option));
                        SelectedCurve.ClosestPoint(pnt1, out option);
                        pnts.Add(SelectedCurve.PointAt(option));
                    }
                    if (j == num - 1)
                        point = node.mEdge[0].mNode.RhinoPosition;
                    else
                        point = node.mEdge[j + 1].mNode.RhinoPosition;
                    mid = BasicOpenNurbs.calcMidPoint(pnt1, point);
                    if (SelectedCurve == null){
                        pnts.Add(mid);
                    }else{
                        double option;
                        SelectedCurve.ClosestPoint(mid, out option);
                        pnts.Add(SelectedCurve.PointAt(option));
                    }
                }else{
                    pnts.Add(node.mPoints[j]);
                }
            }
            // The point list is closed and projected onto a best-fit plane; a node whose points
            // can't be fitted gets no load, curve or area.
            pnts.Add(pnts[0]);
            Plane plane = Plane.WorldXY;
            if (Plane.FitPlaneToPoints(pnts, out plane) == PlaneFitResult.Failure) continue;
            Polyline polyline = new Polyline(pnts.Count);
            for (int j = 0; j < pnts.Count; j++)
                polyline.Add(plane.ClosestPoint(pnts[j]));
            PolylineCurve polyline2 = new PolylineCurve(polyline);
            // Without a manual direction, the area is that of the projected polygon, and a node
            // whose area can't be computed is skipped.
            if (manualdir.Equals(false)){
                AreaMassProperties areaMassProps = AreaMassProperties.Compute(polyline2);
                if (areaMassProps == null) continue;
                area = areaMassProps.Area;
            }
            // The normal comes from the polyline's own plane or, when it has none, from a plane
            // through the first, second and middle points.
            if (!polyline2.TryGetPlane(out Plane plane2))
                plane2 = new Plane(pnts[0], pnts[1], pnts[pnts.Count / 2]);
            else{
                Plane plane3 = new Plane(pnts[0], pnts[1], pnts[pnts.Count / 2]);
                if (BasicOpenNurbs.calcAngleBetweenVectors(plane3.ZAxis, plane2.ZAxis) > Math.PI)
                    plane2 = new Plane(plane2.Origin, plane2.XAxis, -plane2.YAxis);
            }
            Vector3d vector3d= plane2.ZAxis;
            vector3d.Unitize();
            // With a manual direction, the polygon is projected onto a plane normal to dir and its
            // absolute area is used instead. If manualdir is true but dir is invalid, area stays
            // 0.
            if (manualdir == true && dir.IsValid){
                plane2 = new Plane(plane2.Origin, dir);
                for (int j = 0; j < pnts.Count; j++)
                    pnts[j] = plane2.ClosestPoint(pnts[j]);
                polyline2 = new PolylineCurve(new Polyline(pnts));
                area = Math.Abs(AreaMassProperties.Compute(polyline2).Area);
            }
            seedCurve.Add(polyline2);
            areas.Add(area);
            // Definitions are paired with cases by position, and once cases run out the last case
            // index is reused. Example: three definitions and two cases put the third load in
            // cases[1]. cases must not be empty.
            int num2 = cases[0].mIndex;
            for (int j = 0; j < definitions.Count; j++){
                if (j < cases.Count) num2 = cases[j].mIndex;
                // The load per area at the node's position is skipped when below 1E-09 in size,
                // then scaled by factor. The nodal force is area times that value, along dir when
                // valid, otherwise along the polygon normal. Example: area 2.5, value 1.2 and
                // factor 1.5 give a force of 4.5.
                double magnitude = definitions[j].GetLoadforPosition(node.RhinoPosition, planeTol);
                if (Math.Abs(magnitude) < 1E-09) continue;
                magnitude *= factor;
                if (dir.IsValid){
                    if (vector3d.Length > planeTol)
                        StructLoadItems.Add(new StructLoadNode(node.mIndex, num2, 0, new Vector3d(area * magnitude * dir.X, area * magnitude * dir.Y, area * magnitude * dir.Z), default(Vector3d)));
                }else{
                    if (vector3d.Length > planeTol)
                        StructLoadItems.Add(new StructLoadNode(node.mIndex, num2, 0, new Vector3d(area * magnitude * vector3d.X, area * magnitude * vector3d.Y, area * magnitude * vector3d.Z), default(Vector3d)));
                }
            }
            // The stored direction is the polygon normal turned to point up; GetOffsetPoints reads
            // it.
            Vector3d vector3d2 = plane2.ZAxis;
            vector3d2.Unitize();
            if (vector3d2.Z < 0)
                vector3d2.Reverse();
            node.mDirectionInto = vector3d2;
        }
        return StructLoadItems;
    }
    /// <summary>
    /// Turns each four-sided loop into beam line loads. Bisectors from the four corners meet in one
    /// apex or two ridge points, and each side's share becomes a triangle or trapezoid whose height
    /// sets the intensity. Loops with other edge counts add nothing. CreateLoopBreps runs first, so
    /// boundary loops stay marked and GetTributaryMeshes starts no loop on them.
    /// </summary>
    internal List<StructLoad> CreateTribLoads(double magnitude, int numLoads, Vector3d direction, double planeTol){
        List<Brep> breps = CreateLoopBreps(planeTol);
        Vector3d dir = direction;
        if (dir.IsValid)
            dir.Unitize();
        List<List<FaceEdge>> tributary = GetTributaryMeshes(planeTol);
        List<StructLoad> loads = new List<StructLoad>();
        AxisReference axis = AxisReference.GLOBAL_INCLINED;
        // mloads holds the next free load number for each member across all loops, so adjacent
        // faces loading one member don't reuse numbers.
        Dictionary<int, int> mloads = new Dictionary<int, int>();
        foreach (var trib in tributary){
            if (trib.Count == 4){
                Line l1 = trib[0].Segment, l2= trib[1].Segment, l3= trib[2].Segment, l4= trib[3].Segment;
                int i1 = trib[0].SourceMember.mIndex, i2 = trib[1].SourceMember.mIndex, i3 = trib[2].SourceMember.mIndex, i4 = trib[3].SourceMember.mIndex;
                // Corners in walk order: p1 and p2 come from side 1, p3 and p4 from side 3, and in
                // the closed walk side 2 runs p2→p3 and side 4 runs p4→p1.
                Point3d p1 = l1.From, p2 = l1.To, p3 = l3.From, p4 = l3.To;
                // Each corner gets the bisector of its two sides; each Reverse turns a side vector
                // around so it points away from the next corner before it is reused there.
                Vector3d lp1 = p4 - p1, l21 = p2 - p1, l1Bisector = BasicOpenNurbs.bisector(lp1, l21);
                l21.Reverse();
                Vector3d l23 = p3 - p2, l2Bisector = BasicOpenNurbs.bisector(l23, l21);
                l23.Reverse();
                Vector3d l34 = p4 - p3, l3Bisector = BasicOpenNurbs.bisector(l34, l23);
                l34.Reverse();
                lp1.Reverse();
                Vector3d l4Bisector = BasicOpenNurbs.bisector(lp1, l34);
                Line m1 = new Line(p1, l1Bisector), m2 = new Line(p2, l2Bisector);
                Line m3 = new Line(p3, l3Bisector), m4 = new Line(p4, l4Bisector);
                double q = 0d, r = 0d;
                // ip1 is where the bisectors from p1 and p2 meet, ip2 from p3 and p4, ip3 from p2
                // and p3, and ip4 from p4 and p1. The pairing whose point lies nearer p1 is kept,
                // so ip1 and ip2 end up as the two ends of the ridge.
                Rhino.Geometry.Intersect.Intersection.LineLine(m1, m2, out q, out r, planeTol, false);
                Point3d ip1 = m1.PointAt(q);
                Rhino.Geometry.Intersect.Intersection.LineLine(m3, m4, out q, out r, planeTol, false);
                Point3d ip2 = m3.PointAt(q);
                Rhino.Geometry.Intersect.Intersection.LineLine(m2, m3, out q, out r, planeTol, false);
                Point3d ip3 = m2.PointAt(q);
                Rhino.Geometry.Intersect.Intersection.LineLine(m4, m1, out q, out r, planeTol, false);
                Point3d ip4 = m4.PointAt(q);
                double d1 = p1.DistanceTo(ip1);
                if (p1.DistanceTo(ip4) < d1){
                    ip1 = ip4;
                    ip2 = ip3;
                }
                // When the ridge ends coincide within planeTol, the face has a single apex, and
                // every side gets a triangular load peaking at the apex's foot point on that side.
                double dd = ip1.DistanceTo(ip2);
                Point3d cp1 = l1.ClosestPoint(ip1, true), cp2 = l2.ClosestPoint(ip1, true), cp3 = l3.ClosestPoint(ip1, true), cp4 = l4.ClosestPoint(ip1, true);
                if (dd < planeTol){
                    // cornerEnd is whichever segment end is the member's NodeA, so positions along
                    // the member are measured from the member's own start.
                    loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp1, ip1, i1, trib[0].Reversed == true ? p2 : p1, l1.Length, mloads));
                    loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp2, ip1, i2, trib[1].Reversed == true ? p3 : p2, l2.Length, mloads));
                    loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp3, ip1, i3, trib[2].Reversed == true ? p4 : p3, l3.Length, mloads));
                    loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp4, ip1, i4, trib[3].Reversed == true ? p1 : p4, l4.Length, mloads));
                }else{
                    // Otherwise the sides closer to parallel with the ridge carry trapezoids, and
                    // the other two carry triangles. ang1 sums how far sides 1 and 3 deviate from
                    // the ridge, and ang2 does the same for sides 2 and 4. Each angle is folded
                    // into 0 to π/2 so direction doesn't matter, and the smaller sum marks the
                    // trapezoid pair.
                    Point3d cp21 = l1.ClosestPoint(ip2, true), cp22 = l2.ClosestPoint(ip2, true), cp23 = l3.ClosestPoint(ip2, true), cp24 = l4.ClosestPoint(ip2, true);
                    Vector3d ip1ip3 = ip2 - ip1;
                    double a1 = Vector3d.VectorAngle(-lp1, ip1ip3), a2 = Vector3d.VectorAngle(-l21, ip1ip3), a3 = Vector3d.VectorAngle(-l34, ip1ip3), a4 = Vector3d.VectorAngle(-l23, ip1ip3);
                    double ang1 = Math.Min(a2, Math.PI - a2) + Math.Min(a3, Math.PI - a3), ang2 = Math.Min(a1, Math.PI - a1) + Math.Min(a4, Math.PI - a4);
                    if (ang1 < ang2){
                        loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp1, ip1, cp21, ip2, i1, trib[0].Reversed == true ? p2 : p1, l1.Length, mloads));
                        loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp22, ip2, i2, trib[1].Reversed == true ? p3 : p2, l2.Length, mloads));
                        loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp3, ip1, cp23, ip2, i3, trib[2].Reversed == true ? p4 : p3, l3.Length, mloads));
                        loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp4, ip1, i4, trib[3].Reversed == true ? p1 : p4, l4.Length, mloads));
                    }else{
                        loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp1, ip1, i1, trib[0].Reversed == true ? p2 : p1, l1.Length, mloads));
                        loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp2, ip1, cp22, ip2, i2, trib[1].Reversed == true ? p3 : p2, l2.Length, mloads));
                        loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp23, ip2, i3, trib[2].Reversed == true ? p4 : p3, l3.Length, mloads));
                        loads.AddRange(GetAtCorner(magnitude, numLoads, dir, axis, cp4, ip1, cp24, ip2, i4, trib[3].Reversed == true ? p1 : p4, l4.Length, mloads));
                    }
                }
            }
        }
        return loads;
    }
    /// <summary>
    /// Triangular load on one member. The peak intensity is delta times the apex's distance from
    /// its foot point pm, along dir, and sits at pm's distance from the member start. Two line
    /// loads rise from zero to the peak, then fall back to zero at length. Example: length 6, foot
    /// 2 from the start, apex 1.5 away and delta 2 give a peak of 3 at position 2, load numbers 1
    /// and 2, and the member's next free number becomes 3.
    /// </summary>
    private List<StructLoad> GetAtCorner(double delta, int n, Vector3d dir, AxisReference axis, Point3d pm, Point3d cornerStart, int member, Point3d cornerEnd, double length, Dictionary<int, int> loads){
        double distStart = pm.DistanceTo(cornerStart), distEnd = pm.DistanceTo(cornerEnd);
        Vector3d mag = distStart * delta * dir;
        if (loads.TryGetValue(member, out int load) == false) load = 1;
        List<StructLoad> l1 = new List<StructLoad>();
        BeamUdlLoad ll = new BeamUdlLoad(n, member, load, axis, false, 0, distEnd, Vector3d.Zero, mag);
        l1.Add(ll);
        ll = new BeamUdlLoad(n, member, load + 1, axis, false, distEnd, length, mag, Vector3d.Zero);
        l1.Add(ll);
        loads[member] = load + 2;
        return l1;
    }
    /// <summary>
    /// Trapezoidal load: two foot points give two heights and two positions. If the second foot
    /// lies nearer the member start, positions and intensities are swapped so the three loads run
    /// in increasing order: rising to the first height, changing linearly to the second, then
    /// falling to zero at length. The member's load number advances by 3.
    /// </summary>
    private List<StructLoad> GetAtCorner(double delta, int n, Vector3d dir, AxisReference axis, Point3d pm, Point3d cornerStart, Point3d pm2, Point3d cornerStart2, int member, Point3d cornerEnd, double length, Dictionary<int, int> loads){
        double distStart = pm.DistanceTo(cornerStart), distStart2 = pm2.DistanceTo(cornerStart2), distEnd = pm.DistanceTo(cornerEnd), distEnd2 = pm2.DistanceTo(cornerEnd);
        Vector3d mag = distStart * delta * dir;
        Vector3d magnitudeEnd = distStart2 * delta * dir;
        if (loads.TryGetValue(member, out int load) == false) load = 1;
        List<StructLoad> l = new List<StructLoad>();
        if (distEnd2 < distEnd){
            double num = distEnd2; distEnd2 = distEnd; distEnd = num;
            Vector3d caux = magnitudeEnd; magnitudeEnd = mag; mag = caux;
        }
        BeamUdlLoad ll = new BeamUdlLoad(n, member, load, axis, false, 0, distEnd, Vector3d.Zero, mag);
        l.Add(ll);
        ll = new BeamUdlLoad(n, member, load + 1, axis, false, distEnd, distEnd2, mag, magnitudeEnd);
        l.Add(ll);
        ll = new BeamUdlLoad(n, member, load + 2, axis, false, distEnd2, length, magnitudeEnd, Vector3d.Zero);
        l.Add(ll);
        loads[member] = load + 3;
        return l;
    }
    /// <summary>
    /// Traces each loop of at most MaxRingSize edges as a list of FaceEdge records, each holding
    /// the member, a reversed flag and the straight segment from the current node to the next.
    /// </summary>
    private List<List<FaceEdge>> GetTributaryMeshes(double planeTol){
        if (!IsTopologyBuilt) Compute();
        ClearVisitedFlags();
        List<List<FaceEdge>> curve = new List<List<FaceEdge>>();
        int last = NodeElements.Last + 1;
        for (int i = 1; i < last; i++){
            ENode node = NodeElements[i];
            if (node == null) continue;
            int count = node.mEdge.Count;
            for (int j = 0; j < count; j++){
                if (node.mDirection[j] == EdgeState.Unvisited){
                    List<FaceEdge> curves = new List<FaceEdge>();
                    ENode n6 = node;
                    var startEdge = node.mEdge[j];
                    ENode n7 = startEdge.mNode;
                    node.mDirection[j] = EdgeState.Visited;
                    Member member = Model.mSpaceGassInterface.mMembers[startEdge.mMemberIndex];
                    // reversed is true when the node the walk leaves is not the member's NodeA.
                    bool reversed = member.NodeA != node.mIndex;
                    curves.Add(new FaceEdge(member, reversed, new Line(node.RhinoPosition, startEdge.mNode.RhinoPosition)));
                    int num = 1;
                    while (n7.mIndex != node.mIndex){
                        int n8 = n7.FindEdge(n6.mIndex);
                        n7.mDirection[n8] = EdgeState.Visited;
                        member = Model.mSpaceGassInterface.mMembers[n7.mEdge[n8].mMemberIndex];
                        reversed = member.NodeA != n7.mIndex;
                        var nextEdge = n7.mEdge[n8];
                        curves.Add(new FaceEdge(member, reversed, new Line(n7.RhinoPosition, nextEdge.mNode.RhinoPosition)));
                        n6 = n7;
                        n7 = nextEdge.mNode;
                        num++;
                    }
                    if (num <= MaxRingSize)
                        curve.Add(curves);
                }
            }
        }
        return curve;
    }
    /// <summary>
    /// Offsets each node along its stored mDirectionInto by offset, always to the side with
    /// non-negative Z. The array is indexed by node index: missing nodes get Point3d.Unset, and
    /// nodes with an invalid direction keep the default point, the origin. Example: node (1,2,3),
    /// direction (0,0,1) and offset 0.5 give (1,2,3.5).
    /// </summary>
    internal Point3d[] GetOffsetPoints(double offset){
        int n = NodeElements.Last + 1;
        Point3d[] points = new Point3d[n];
        for (int i = 0; i < n; i++){
            ENode node = NodeElements[i];
            if (node == null){
                points[i] = Point3d.Unset;
                continue;
            }
            if (!node.mDirectionInto.IsValid) continue;
            if (node.mDirectionInto.Z >= 0)
                points[i] = node.RhinoPosition + node.mDirectionInto * offset;
            else
                points[i] = node.RhinoPosition - node.mDirectionInto * offset;
        }
        return points;
    }
    /// <summary>
    /// One side of a traced loop: the source member, whether the walk leaves from a node other than
    /// the member's NodeA, and the segment in walk direction; ToString shows only the member index.
    /// </summary>
    internal class FaceEdge{
        internal Member SourceMember;
        internal bool Reversed;
        internal Line Segment = Line.Unset;
        internal FaceEdge(Member member, bool reversed, Line segment){
            SourceMember = member; Reversed = reversed; Segment = segment;
        }
        public override string ToString(){
            return SourceMember.mIndex.ToString();
        }
    }
}
