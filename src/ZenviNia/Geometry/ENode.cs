using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    /// <summary>
    /// Node of the member graph the surface modeller traces faces in; edges run to the neighbour
    /// nodes, in anticlockwise order round mPlane (world Z when unset).
    /// </summary>
    internal class ENode
    {
        internal class Edge
        {
            internal ENode mNode;
            internal int mMemberIndex;
            internal Edge(ENode node, int memberIndex) { mNode = node; mMemberIndex = memberIndex; }
        }
        internal int mIndex;
        internal Point3d RhinoPosition;
        internal Plane mPlane = Plane.Unset;
        internal List<Edge> mEdge = new List<Edge>();
        internal EdgeState[] mDirection = new EdgeState[1];
        internal Point3d[] mPoints = new Point3d[1];
        internal ENode[] mNeighbours = new ENode[2];
        internal bool mOpen, mCrossed;
        internal double mMaxBent, mMeanHeightDiffSquare;
        internal Vector3d mDirectionInto = Vector3d.Unset;

        internal ENode(int index, Point3d pos) { mIndex = index; RhinoPosition = pos; }

        internal void AddEdge(ENode other, int memberIndex) { InsertEdge(other, memberIndex); }
        /// <summary>Inserts the edge in anticlockwise order of its direction round mPlane's normal.</summary>
        internal void InsertEdge(ENode other, int memberIndex)
        {
            double a = Angle(other);
            int i = 0;
            while (i < mEdge.Count && Angle(mEdge[i].mNode) <= a) i++;
            mEdge.Insert(i, new Edge(other, memberIndex));
            Resize();
        }
        double Angle(ENode other)
        {
            Plane p = mPlane.IsValid ? mPlane : new Plane(RhinoPosition, Vector3d.ZAxis);
            Vector3d v = other.RhinoPosition - RhinoPosition;
            return Math.Atan2(v * p.YAxis, v * p.XAxis);
        }
        void Resize() { Array.Resize(ref mDirection, mEdge.Count + 1); Array.Resize(ref mPoints, mEdge.Count + 1); }
        /// <summary>Next edge of a face walk: the edge before (clockwise after) the one back to the node arrived from.</summary>
        internal int FindEdge(int prevIndex) { return (mEdge.FindIndex(e => e.mNode.mIndex == prevIndex) + mEdge.Count - 1) % mEdge.Count; }
        internal int FindNextEdge(int prevIndex) { return FindEdge(prevIndex); }
        /// <summary>Marks the node as crossed and gives the indices of its neighbours, for a cluster walk.</summary>
        internal List<int> GetIntersections()
        {
            mCrossed = true;
            return mEdge.Select(e => e.mNode.mIndex).ToList();
        }
    }
}
