/*
 * Gathers structure objects from a flattened input, sorts their IDs by object kind and outputs one
 * named list for each kind that has any members. SolveInstance tests each item against node, beam,
 * finite element, combination candidate, steel member group and section types in that order, so
 * the first match decides the kind and items matching none are dropped. Each list's ID is recorded
 * in mExistData, and ClearData releases those IDs through valroLixUtil.releaseList before the next
 * solution, so lists made by one run do not outlive it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino.Geometry.Collections;

using ZenviNia.Structure;
using ZenviNia.SPACEGASS;
using StructLists = ZenviNia.Structure.StructLists;

namespace ZenviNia.GH.Structure
{
    public class drariVoCreateList : valroLixCompStructureElement
    {
        protected int mSuffix = -1;

        /// <summary>
        /// Places the component in the seventh exposure section of its toolbar panel.
        /// </summary>
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return Grasshopper.Kernel.GH_Exposure.septenary; } }
        /// <summary>
        /// Lets subclasses supply their own name, abbreviation and description while keeping this
        /// solve logic.
        /// </summary>
        public drariVoCreateList(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription)
        {
        }
        /// <summary>
        /// Parameterless constructor that Grasshopper uses to create the component; the name is
        /// valroLix.mPref followed by CreateList.
        /// </summary>
        public drariVoCreateList()
            : base(valroLix.mPref + "CreateList", "ggList",
                  "Create Lists of Nodes, Elements, Areas, Cases and Combos, Design Groups or Sections. NOTE: Used for Generating Internal Grasshopper Lists. List CANNOT currenlty be imported into SPACEGASS as Filters.")
        { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // A single list output; SolveInstance may place up to six GH_List items on it, one for
            // each object kind.
            pManager.AddGenericParameter("List", "L", "Structure List", GH_ParamAccess.list);
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("StructObj", "S", "Structure Objects", GH_ParamAccess.list);
            // Flattening merges every branch of the input tree into one call, so objects from all
            // branches end up in the same lists.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // Passed to setList as the lowest acceptable ID; when left unconnected, SolveInstance
            // uses 1.
            pManager.AddIntegerParameter("List ID", "I", "List lowest acceptable ID", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Collects node IDs as text so the error message in the catch block shows how far node
            // gathering got.
            string some = "";
            try
            {
                GH_String name = new GH_String("");
                List<IGH_Goo> goos = new List<IGH_Goo>();
                DA.GetDataList(0, goos);
                DA.GetData(1, ref name);
                // One bucket for each kind; duplicates are kept, since IDs are only appended and
                // later sorted.
                List<int> nodeIDs = new List<int>(), beamIDs = new List<int>(), elemIDs = new List<int>(), comboIDs = new List<int>(), sectionIDs = new List<int>(), steelIDs = new List<int>();
                for (int i = 0; i < goos.Count; i++)
                {
                    IGH_Goo goo = goos[i];
                    // The checks run in a fixed order and each match ends the loop body, so an
                    // item lands in at most one bucket.
                    GH_Node gnode = goo as GH_Node;
                    if (gnode != null)
                    {
                        nodeIDs.Add(gnode.Value.ID);
                        some += gnode.Value.ID.ToString() + " ";
                        continue;
                    }
                    GH_Beam gBeam = goo as GH_Beam;
                    if (gBeam != null)
                    {
                        // Beams that report themselves invalid are skipped, whereas every other
                        // kind is added without a validity check.
                        if (gBeam.IsValid)
                            beamIDs.Add(gBeam.Value.ID);
                        continue;
                    }
                    GH_FiniteElem ufe = goo as GH_FiniteElem;
                    if (ufe != null)
                        elemIDs.Add(ufe.Value.ID);
                    else
                    {
                        // Any goo implementing IGH_ComboCandidate counts as a combination and is
                        // read through the interface ID rather than a Value property.
                        IGH_ComboCandidate comb = goo as IGH_ComboCandidate;
                        if (comb != null)
                            comboIDs.Add(comb.ID);
                        else
                        {
                            GH_SteelMemberGroup ghg = goo as GH_SteelMemberGroup;
                            if (ghg != null)
                                steelIDs.Add(ghg.Value.ID);
                            else
                            {
                                GH_StructPropSec sec = goo as GH_StructPropSec;
                                if (sec != null)
                                    sectionIDs.Add(sec.Value.ID);
                            }
                        }
                    }
                }
                // The default of 1 stays if input 2 has no data, because GetData leaves the
                // variable unchanged in that case.
                int tol = 1;
                DA.GetData(2, ref tol);
                List<GH_List> outlists = new List<GH_List>();
                string nm = name.Value;
                // Example: input nodes 9 and 4 plus beam 12 yield a Node list holding 4, 9 and a
                // GlobalMember list holding 12, both with the same name and lowest ID.
                if (nodeIDs.Count > 0)
                {
                    some += "\r\n";
                    // Lists of different kinds share nm and tol; only the StructListType and the
                    // ID set differ.
                    GH_List list = new GH_List(StructLists.StructListType.Node);
                    nodeIDs.Sort();
                    list.setList(nm, tol, nodeIDs, System.Drawing.Color.Empty);
                    outlists.Add(list);
                    // Recording the list ID lets ClearData release it when the solution is
                    // cleared.
                    mExistData.Add(list.Value.ID);
                }
                if (beamIDs.Count > 0)
                {
                    GH_List list = new GH_List(StructLists.StructListType.GlobalMember);
                    beamIDs.Sort();
                    list.setList(nm, tol, beamIDs, System.Drawing.Color.Empty);
                    mExistData.Add(list.Value.ID);
                    outlists.Add(list);
                }
                if (elemIDs.Count > 0)
                {
                    GH_List list = new GH_List(StructLists.StructListType.FiniteElement);
                    elemIDs.Sort();
                    list.setList(nm, tol, elemIDs, System.Drawing.Color.Empty);
                    mExistData.Add(list.Value.ID);
                    outlists.Add(list);
                }
                if (comboIDs.Count > 0)
                {
                    GH_List list = new GH_List(StructLists.StructListType.LoadCombination);
                    comboIDs.Sort();
                    list.setList(nm, tol, comboIDs, System.Drawing.Color.Empty);
                    mExistData.Add(list.Value.ID);
                    outlists.Add(list);
                }
                if (steelIDs.Count > 0)
                {
                    GH_List list = new GH_List(StructLists.StructListType.DesignGroup);
                    steelIDs.Sort();
                    list.setList(nm, tol, steelIDs, System.Drawing.Color.Empty);
                    mExistData.Add(list.Value.ID);
                    outlists.Add(list);
                }
                if (sectionIDs.Count > 0)
                {
                    GH_List list = new GH_List(StructLists.StructListType.Section);
                    sectionIDs.Sort();
                    list.setList(nm, tol, sectionIDs, System.Drawing.Color.Empty);
                    mExistData.Add(list.Value.ID);
                    outlists.Add(list);
                }
                // With no recognised objects, the output receives nothing rather than an empty
                // list.
                if (outlists.Count > 0)
                    DA.SetDataList(0, outlists);
            }
            catch (Exception e)
            {
                // Three error messages are added: the node IDs gathered so far, then the exception
                // text, then its stack trace.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, some);
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message);
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.StackTrace);
            }
        }
        /// <summary>
        /// Releases every list this component recorded, then resets its own fields before the base
        /// clears the output data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseList(mExistData[i]);
            mExistData.Clear();
            mSuffix = -1;
            base.ClearData();
        }

        /// <summary>
        /// Adds nothing to the saved state; the lists are rebuilt on each solve.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Fixed identity that saved documents use to find this component; changing it breaks those
        /// references.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{9f2d3ce4-c086-4ce8-9d36-9e06366c64a7}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mCreateList; } }

    }
}
