/*
 * Breaks a structural list into its ID, name, type text and member objects. The members are
 * fetched again by ID through GetListElements. They are wrapped for output only for beam and node
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.GH.Structure
{
    public class ggDecomposeList : valroLixCompStructureElement
    {
        public ggDecomposeList() : base(valroLix.mPref + "DecomposeList", "ggDecomposeList", "Decompose List") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        { pManager.AddGenericParameter("Structure List", "L", "Structural List", GH_ParamAccess.item); }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("ListID", "L", "List ID", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Type", "T", "Type", GH_ParamAccess.item);
            pManager.AddGenericParameter("Items", "I", "Items", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_List goo = null;
            if (DA.GetData(0, ref goo))
            {
                // The as cast yields null for any value that is not a StructList.
                StructList list = goo.Value as StructList;
                DA.SetData(0, list.ID);
                DA.SetData(1, list.Name);
                DA.SetData(2, list.Type.ToString());
                // Members come from GetListElements by ID rather than from the list object; a null
                // or empty result leaves the Items output unset.
                List<StructObj> objs = valroLixUtil.GetListElements(list.ID);
                if (objs != null && objs.Count > 0)
                {
                    // Only Beam and Node lists fill Items, while other list types output ID, name
                    // and type alone; each object is converted with as, so one of another kind
                    // reaches its wrapper as null.
                    if (list.Type == StructListType.Beam)
                        DA.SetDataList(3, objs.ConvertAll(x =>  new GH_Beam(x as IStructBeam)));
                    else if (list.Type == StructListType.Node)
                        DA.SetDataList(3, objs.ConvertAll(x => new GH_Node(x as StructNode)));
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{130EF30F-B5F5-456D-8747-7EEBF79A6F09}"); } }
        protected override Bitmap Icon { get { return valroLix.mCreateList; } }
    }
}
