/*
 * Builds filters out of subfilter records and turns a filter into at most one structure list of
 * the model. ImportFilters parses tab-separated lines through SGSubFilter.ParseLine and gathers
 * every subfilter under its ID, while GroupByFilterId groups an already ordered list by runs of
 * equal IDs. ConvertToStructLists then resolves each enabled subfilter's value list to IDs with
 * SGSubFilter.GetIdsFromValueList and picks a node, element or area list by priority.
 */
using System.Collections.Generic;
using System.Text;
using System;
using ZenviNia.Structure.StructLists;
using System.Linq;

namespace ZenviNia.Structure.SpaceGass
{
	public class SGFilter : StructObj
	{
		/// <summary>
		/// Decoded once, from a Base64 UTF-8 string, when the type is initialized.
		/// </summary>
		internal static string DefaultLabel = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String("RmlsdGVy"));
		public List<SGSubFilter> Subfilters = new List<SGSubFilter>();
        public SGFilter(int id, string name, SGSubFilter subfilter) : base(id, name)
        {
            Subfilters.Add(subfilter);
        }
        public SGFilter(int id, string name, IEnumerable<SGSubFilter> subfilters) : base(id, name)
        {
            Subfilters.AddRange(subfilters);
        }
        /// <summary>
        /// Lines of one character or less, and lines whose first field is not an integer, are
        /// skipped. IDs keep the order in which they first appear, and each filter takes its name
        /// from the first subfilter seen with its ID, even when later lines give another name.
        /// Subfilters with the same ID are gathered together wherever they occur in the input.
        /// </summary>
        public static List<SGFilter> ImportFilters(string[] Lines)
        {
            List<SGFilter> result = new List<SGFilter>();
            List<int> ids = new List<int>();
            List<string> names = new List<string>();
            List<SGSubFilter> subfilters = new List<SGSubFilter>();
            foreach(string text in Lines)
            {
                if (text.Length > 1)
                {
                    SGSubFilter sgsf = SGSubFilter.ParseLine(text);
                    if(sgsf != null)
                    {
                        subfilters.Add(sgsf);
                        if (!ids.Contains(sgsf.ID))
                        {
                            ids.Add(sgsf.ID);
                            names.Add(sgsf.Name);
                        }
                    }
                }
            }
            for (int i = 0; i < ids.Count; i++)
                result.Add(new SGFilter(ids[i], names[i], subfilters.Select(x => x).Where(a => a.ID == ids[i]).ToList()));
            return result;
        }
        /// <summary>
        /// Unlike ImportFilters, this merges only adjacent subfilters with the same ID: IDs 1,1,2,1
        /// give three filters, [1,1], [2] and [1]. An empty input returns an empty list, and each
        /// filter takes its name from the last subfilter of its run.
        /// </summary>
        internal static List<SGFilter> GroupByFilterId(List<SGSubFilter> subfilters)
        {
            List<SGFilter> result = new List<SGFilter>();
            int num = subfilters.Count;
            for (int i = 0; i < num; i++)
            {
                List<SGSubFilter> seg = new List<SGSubFilter>();
                bool flag = true;
                // The inner loop advances i through a run. When the next ID differs, it ends the
                // run, and the outer loop's increment moves i to the first item of the next run.
                // At the last item it adds the run and breaks, which also ends the outer loop.
                do
                {
                    SGSubFilter item = subfilters[i];
                    seg.Add(item);
                    if (i == num - 1)
                    {
                        result.Add(new SGFilter(item.ID, item.Name, seg));
                        break;
                    }
                    else if (subfilters[i + 1].ID != item.ID)
                    {
                        flag = false;
                        result.Add(new SGFilter(item.ID, item.Name, seg));
                    }
                    else
                        i++;
                }
                while (flag);
            }
            return result;
        }
        /// <summary>
        /// Subfilters are applied in list order, and only enabled ones count. A Node subfilter
        /// takes priority and yields a NODE list; otherwise any Members, Sections or Materials
        /// subfilter yields an ELEMENT list; a Plate subfilter yields an AREA list only when
        /// neither of the others applies. The result holds at most one list, carrying this filter's
        /// ID and Name, and it is empty when no enabled subfilter of those types exists.
        /// </summary>
        public List<StructList> ConvertToStructLists(StructureAnalysisModel model)
        {
            List<StructList> result = new List<StructList>();
            bool nodes = false, subparents = false, plate = false;
            Member item = null;
            List<int> members = new List<int>();
            List<int> areas = new List<int>(), sects, nodeIds = new List<int>();
            foreach (SGSubFilter sgsf in Subfilters)
            {
                if (sgsf.SubFilterType == SGSubFilter.FilterType.Node && sgsf.Enabled)
                {
                    nodes = true;
                    nodeIds = SGSubFilter.GetIdsFromValueList(sgsf.ValueList, model.Collections.Nodes.Last);
                }
                if (sgsf.SubFilterType == SGSubFilter.FilterType.Members && sgsf.Enabled)
                {
                    subparents = true;
                    // This replaces the list outright, so member IDs added by an earlier Sections
                    // or Materials subfilter are discarded.
                    members = SGSubFilter.GetIdsFromValueList(sgsf.ValueList, model.Collections.Members.Last);
                }
                if (sgsf.SubFilterType == SGSubFilter.FilterType.Plate && sgsf.Enabled)
                {
                    areas = SGSubFilter.GetIdsFromValueList(sgsf.ValueList, model.Collections.AreaElements.Last);
                    plate = true;
                }
                if (sgsf.SubFilterType == SGSubFilter.FilterType.Sections && sgsf.Enabled)
                {
                    sects = SGSubFilter.GetIdsFromValueList(sgsf.ValueList, model.Collections.Sections.Last);
                    // When no member set exists yet, every model member whose mPropertyIndex is
                    // among the section IDs is added; otherwise the existing member set is
                    // narrowed.
                    if (!subparents)
                    {
                        foreach (ZenviNia.Structure.Elements.StructElem se in model.Collections.Members)
                        {
                            if (se != null && sects.Contains(se.mPropertyIndex))
                                members.Add(se.ID);
                        }
                    }
                    else
                    {
                        // RemoveAt(i--) steps back after a removal so that the element shifted
                        // into slot i is tested next. A null member, or an exception raised while
                        // looking one up, leaves its ID in the list.
                        for (int i = 0; i < members.Count; i++)
                        {
                            int id = members[i];
                            try
                            {
                                item = model.Collections.Members[id];
                                if (item ==null)
                                    continue;
                                if (!sects.Contains(item.PropID))
                                    members.RemoveAt(i--);
                            }
                            catch { }
                        }
                    }
                    // From here on, later Sections or Materials subfilters narrow the member set
                    // instead of adding to it.
                    subparents = true;
                }
                // A Materials subfilter behaves like Sections, but tests the mMatIndex value of each
                // member.
                if (sgsf.SubFilterType == SGSubFilter.FilterType.Materials && sgsf.Enabled)
                {
                    List<int> mats = SGSubFilter.GetIdsFromValueList(sgsf.ValueList, model.Collections.Materials.Last);
                    if (!subparents)
                    {
                        foreach (ZenviNia.Structure.Elements.StructElem se in model.Collections.Members)
                        {
                            if (se != null && mats.Contains(se.mMatIndex))
                                members.Add(se.ID);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < members.Count; i++)
                        {
                            // As with Sections, an ID with no member in the model stays in the list.
                            item = model.Collections.Members[members[i]];
                            if (item != null && !mats.Contains(item.mMatIndex)) members.RemoveAt(i--);
                        }
                    }
                    subparents = true;
                }
            }
            if (nodes)
            {
                StructList sl = new StructList(ID, Name, StructListType.NODE, nodeIds);
                result.Add(sl);
            }
            if (!nodes && subparents)
            {
                StructList sl = new StructList(ID, Name, StructListType.ELEMENT, members);
                result.Add(sl);
            }
            if (!nodes && !subparents && plate)
            {
                StructList sl = new StructList(ID, Name, StructListType.AREA, areas);
                result.Add(sl);
            }
            return result;
        }
    }
}
