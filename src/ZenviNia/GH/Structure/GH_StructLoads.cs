/*
 * Defines Grasshopper goo wrappers for structural lists, SPACEGASS filters, structural loads,
 * prestress loads, distributed loads, point loads and face loads. Each of them reports itself
 * valid whatever it holds, and its ToString gives an empty string when Value is null. Duplicate
 * builds a new wrapper around the same Value, except in GH_List, which hands back itself. GH_List
 * also manages its list through valroLixUtil: setList releases the old list by ID before
 * allocating a replacement of type mType.
 */
using System.Drawing;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Ifc;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Wraps a list that is allocated by valroLixUtil and found by its ID.
    /// </summary>
    public class GH_List : GH_StructObj
    {
        /// <summary>
        /// List type passed to allocateList. Only the StructListType constructor sets it; other
        /// constructors leave the enum's default value.
        /// </summary>
        internal ZenviNia.Structure.StructLists.StructListType mType;
        public GH_List() : base() { }
        public GH_List(ZenviNia.Structure.StructLists.StructListType type) : base() { mType = type; }
        internal GH_List(ZenviNia.Structure.StructLists.StructList list) : base(list) { }
        /// <summary>
        /// Replaces the wrapped list. The old list's ID is released first; without this step every
        /// call would leave the previous allocation behind.
        /// </summary>
        internal void setList(string name, int loID, List<int> ids, Color col) 
        {
            if (this.Value != null)
                valroLixUtil.releaseList(Value.ID);
            Value = valroLixUtil.allocateList(mType, loID, name, ids, col);
        }

        public override string ToString()
        {
            if (Value != null) return Value.ToString();
            return "";
        }

        public override IGH_Goo Duplicate()
        {
            // Returns this same instance, so every holder of a "duplicate" shares the one list
            // that setList may release and replace.
            return this;
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override string TypeDescription { get { return "Structural List"; } }
        public override string TypeName { get { return "StrList"; } }
    }
    public class GH_SGFilter : GH_Goo<ZenviNia.Structure.SpaceGass.SGFilter>
    {
        public GH_SGFilter() : base() { }
        public GH_SGFilter(ZenviNia.Structure.SpaceGass.SGFilter o) : base(o) { }
        public GH_SGFilter(GH_SGFilter o) : base(o.Value) {}

        /// <summary>
        /// Copies the filter goo. The copy shares the same filter object.
        /// </summary>
        public GH_SGFilter DuplicateFilter()
        {
            return new GH_SGFilter(this);
        }

        public override IGH_Goo Duplicate()
        {
            return DuplicateFilter();
        }
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string ToString()
        {
            if (Value != null) return Value.ToString();
            return "";
        }

        public override string TypeDescription
        { get { return "SPACEGASS_Filter"; } }
        public override string TypeName { get { return "SGFilter"; } }
    }
    public class GH_StructLoad : GH_Goo<StructLoad>
    {
        public GH_StructLoad() : base() { }
        public GH_StructLoad(StructLoad pl) : base(pl) { }
        /// <summary>
        /// Copies take the same load object as Value.
        /// </summary>
        public GH_StructLoad(GH_StructLoad pl) : base(pl.Value) { }

        public GH_StructLoad DuplicateLoad()
        {
            return new GH_StructLoad(this);
        }

        public override IGH_Goo Duplicate()
        {
            return DuplicateLoad
                ();
        }
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string ToString()
        {
            if (Value != null) return Value.ToString();
            return "";
        }

        public override string TypeDescription
        { get { return "Structural Load"; } }
        public override string TypeName { get { return "StrLoad"; } }
    }
    public class GH_StructPrestressLoad : GH_StructLoad
    {
        public GH_StructPrestressLoad() : base() { }
        /// <summary>
        /// A duplicate made through the inherited DuplicateLoad is a plain GH_StructLoad, not a
        /// GH_StructPrestressLoad.
        /// </summary>
        public GH_StructPrestressLoad(StructLoadBeamPrestress pl) : base(pl) { }
    }
    public class GH_DistLoad : GH_Goo<IStructDistributedLoad>
    {
        public GH_DistLoad() : base() { }
        public GH_DistLoad(IStructDistributedLoad pl) : base(pl) { }
        public GH_DistLoad(GH_DistLoad pl) : base(pl.Value) {  }

        public GH_DistLoad DuplicateDistLoad()
        {
            return new GH_DistLoad(this);
        }

        public override IGH_Goo Duplicate()
        {
            return DuplicateDistLoad();
        }
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string ToString()
        {
            if (Value != null) return Value.ToString();
            return "";
        }

        public override string TypeDescription
        { get { return "Structural Line Load"; } }
        public override string TypeName { get { return "StrLineLoad"; } }
    }

    public class GH_LoadPoint : GH_Goo<IStructPointLoad>
    {
        /// <summary>
        /// There is no parameterless constructor; Value is assigned directly from the given load.
        /// </summary>
        public GH_LoadPoint(IStructPointLoad pl) { Value = pl; }
        public GH_LoadPoint(GH_LoadPoint pl) { Value = pl.Value; }

        public GH_LoadPoint DuplicatePointLoad()
        {
            return new GH_LoadPoint(this);
        }

        public override IGH_Goo Duplicate()
        {
            return DuplicatePointLoad();
        }
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string ToString()
        {
            if (Value != null) return Value.ToString();
            return "";
        }

        public override string TypeDescription
        { get { return "PointLoad"; } }
        public override string TypeName { get { return "PointLoad"; } }
    }
    public class GH_LoadFace : GH_Goo<StructLoad2DFace>
    {
        /// <summary>
        /// There is no parameterless constructor; Value is assigned directly from the given load.
        /// </summary>
        public GH_LoadFace(StructLoad2DFace l) { Value = l; }
        public GH_LoadFace(GH_LoadFace pl) { Value = pl.Value; }


        public GH_LoadFace DuplicateFaceLoad()
        {
            return new GH_LoadFace(this);
        }

        public override IGH_Goo Duplicate()
        {
            return DuplicateFaceLoad();
        }
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }

        public override string ToString()
        {
            if (Value != null) return Value.ToString();
            return "";
        }

        public override string TypeDescription
        { get { return "FaceLoad"; } }
        public override string TypeName { get { return "FaceLoad"; } }
    }
}
