// Stand-in for the Rhino 8 host SDK (RhinoCommon): Rhino.Collections list types.
using System;
using System.Collections;
using System.Collections.Generic;
using Rhino.Geometry;

namespace Rhino.Collections
{
    [Serializable]
    public class RhinoList<T> : IList<T>
    {
        internal List<T> mList;
        public RhinoList() { mList = new List<T>(); }
        /// <summary>
        /// A negative capacity is taken as 0 here, while RhinoCommon's RhinoList throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public RhinoList(int capacity) { mList = new List<T>(Math.Max(0, capacity)); }
        public RhinoList(IEnumerable<T> items) { mList = items == null ? new List<T>() : new List<T>(items); }
        public T this[int index] { get => mList[index]; set => mList[index] = value; }
        public int Count => mList.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => mList.Add(item);
        public void Insert(int index, T item) => mList.Insert(index, item);
        public bool Remove(T item) => mList.Remove(item);
        public void RemoveAt(int index) => mList.RemoveAt(index);
        public void Clear() => mList.Clear();
        public bool Contains(T item) => mList.Contains(item);
        public int IndexOf(T item) => mList.IndexOf(item);
        public void CopyTo(T[] array, int index) => mList.CopyTo(array, index);
        public IEnumerator<T> GetEnumerator() => mList.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => mList.GetEnumerator();
    }

    [Serializable]
    public class Point3dList : RhinoList<Point3d>
    {
        public Point3dList(int capacity) : base(capacity) { }
        public Point3dList(IEnumerable<Point3d> pts) : base(pts) { }
    }

    [Serializable]
    public class CurveList : RhinoList<Curve>
    {
        public CurveList(IEnumerable<Curve> curves) : base(curves) { }
    }
}
