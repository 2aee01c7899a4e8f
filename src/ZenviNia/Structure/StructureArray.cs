using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Array of model objects indexed by their number; free numbers are null slots. A view over
    /// another array's storage sees the objects of type T there and shares its numbers.
    /// </summary>
    public class StructureArray<T> : IEnumerable<T> where T : class
    {
        internal StructureAnalysisModel mOwner;
        internal List<object> mItems;

        public StructureArray(StructureAnalysisModel owner, int size)
        {
            mOwner = owner;
            mItems = new List<object>(new object[Math.Max(0, size)]);
        }
        internal StructureArray(StructureAnalysisModel owner, List<object> storage)
        {
            mOwner = owner;
            mItems = storage;
        }
        public T this[int id]
        {
            get { return id >= 0 && id < mItems.Count ? mItems[id] as T : null; }
            set
            {
                if (id < 0) return;
                while (mItems.Count <= id) mItems.Add(null);
                mItems[id] = value;
            }
        }
        /// <summary>Highest number in use, 0 when empty.</summary>
        public int Last
        {
            get
            {
                for (int i = mItems.Count - 1; i > 0; i--)
                    if (mItems[i] is T) return i;
                return 0;
            }
        }
        public int Count { get { return mItems.OfType<T>().Count(); } }
        /// <summary>Lowest free number not below low.</summary>
        public int NextId(int low)
        {
            int i = Math.Max(0, low);
            while (i < mItems.Count && mItems[i] != null) i++;
            return i;
        }
        public int NextIndex(int low) { return NextId(low); }
        public int NextSectionId(int low) { return NextId(Math.Max(1, low)); }
        /// <summary>Puts the object in the slot of its number (the lowest free one when it has none), replacing what was there.</summary>
        public void Add(T item)
        {
            StructObj o = item as StructObj;
            if (o == null) return;
            if (mOwner != null) o.ModelContext = mOwner;
            if (o.mID <= 0) o.mID = NextId(1);
            this[o.mID] = item;
        }
        /// <summary>Frees the number; with deleteObj the object's drawing is deleted too.</summary>
        public bool Release(int id, bool deleteObj)
        {
            T item = this[id];
            if (item == null) return false;
            if (deleteObj) (item as StructObj)?.deleteObj(Rhino.RhinoDoc.ActiveDoc);
            mItems[id] = null;
            return true;
        }
        /// <summary>Removes the index-th object counted in number order.</summary>
        public void RemoveAt(int index)
        {
            T item = this.ElementAt(index);
            mItems[mItems.IndexOf(item)] = null;
        }
        public void Clear() { mItems.Clear(); }
        public void CopyFrom(StructureArray<T> src) { for (int i = 0; i < src.mItems.Count; i++) if (src[i] != null) this[i] = src[i]; }
        public T getByID(int id) { return this[id]; }
        public T getByName(string name) { return this.FirstOrDefault(x => string.Compare((x as StructObj)?.mName, name, true) == 0); }
        public T getByMark(string mark) { return this.FirstOrDefault(x => string.Compare((x as SpaceGass.SGSect)?.Name, mark, true) == 0); }
        public string[] getListNames(StructListType typ) { return this.OfType<StructList>().Where(x => x.Type == typ).Select(x => x.mName).ToArray(); }
        public IEnumerator<T> GetEnumerator() { return mItems.OfType<T>().ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
