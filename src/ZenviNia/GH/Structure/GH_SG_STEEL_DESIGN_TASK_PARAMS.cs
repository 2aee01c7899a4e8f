/*
 * Two Grasshopper components build option objects for a Space Gass steel design task. The first
 * reads six scalar inputs, each with a registered default, and packs them into an
 * SGSteelDesignTaskParams wrapped in GH_SteelDesignOptions. The second reads member groups,
 * section properties and load cases or combinations, reduces each list to integer IDs, and packs
 * them into an SGTaskFilter wrapped in GH_DesignTaskSteelFilter. Neither component keeps state
 * between solves, so each output is rebuilt from its inputs on every solution.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Outputs general steel design parameters as a single item. It has no fields, so each result
    /// depends only on the six inputs.
    /// </summary>
    public class drariVoSteelDesignTaskParams : GH_Component
    {
        public drariVoSteelDesignTaskParams() : base(valroLix.mPref + "SteelDesignTaskParams", "ggSDTP", "Space Gass Steel Design Parameters. To be used when performing Steel Design Check Analysis.", valroLix.mGHCat, valroLix.mGHSubCat+"Solver")
        {
        }

        /// <summary>
        /// Senary exposure places it in the sixth section of the subcategory panel, alongside the
        /// filter and AS4100 task components.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // SolveInstance reads these inputs by position, indices 0 to 5. Reordering these calls
            // changes which value reaches which constructor argument.
            pManager.AddIntegerParameter("Intermediate Stations", "S", "Number of intermediate station per design member for design calculation", GH_ParamAccess.item, 19);
            pManager.AddNumberParameter("Compression Ke ratio Limit", "K", "Compression effective length ratio limit", GH_ParamAccess.item, 5.0);
            pManager.AddNumberParameter("Load Factor Limit", "L", "Load Factor Limit", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Slenderness Check Limit", "S", "Perform slenderness ratio check with a limit of the specified number. If 0 provided no check is carried out", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Adjust Minor Ke Flange", "A", "Adjust Minor Axis compression effective length given a set of criteria. Refer to Space Gass for further documentation", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Adjust Minor Ke L Rest", "L", "Adjust Minor Axis compression effective length on equal flanged I and W shapes. Refer to Space Gass for further documentation", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Params", "P", "Space Gass Steel Design Opttions", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These initial values matter only if a GetData call fails. A connected or defaulted
            // input overwrites them.
            int numSegs = 19;
            double ratMaxComp = 5;
            double maxLoadFac = 1;
            double maxSlenderCheck = 0;
            bool adjustMinor = true;
            bool adjMinorFlange = true;
            DA.GetData<int>(0, ref numSegs);
            DA.GetData<double>(1, ref ratMaxComp);
            DA.GetData<double>(2, ref maxLoadFac);
            DA.GetData<double>(3, ref maxSlenderCheck);
            DA.GetData<bool>(4, ref adjustMinor);
            DA.GetData<bool>(5, ref adjMinorFlange);
            // Arguments are passed in input order, so input 4 becomes the fifth parameter and
            // input 5 the sixth, regardless of the local variable names.
            SGSteelDesignTaskParams sp = new SGSteelDesignTaskParams(numSegs, ratMaxComp, maxLoadFac, maxSlenderCheck, adjustMinor, adjMinorFlange);
            DA.SetData(0,new GH_SteelDesignOptions(sp));
        }
        /// <summary>
        /// Grasshopper matches saved component instances by this GUID, so changing it breaks
        /// existing definitions that use the component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{596CF4B7-A953-4329-93BE-246623AA4A27}"); } }        
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    /// <summary>
    /// Builds the filter that the AS4100 design task component accepts on its optional Design
    /// Filter input.
    /// </summary>
    public class drariVoDesignSteelTaskFilter : valroLixCompStructureDesign
    {
        public drariVoDesignSteelTaskFilter() : base(valroLix.mPref + "SteelDesignTaskFilter", "ggSDTF", "Filter which elements are included in a steel design task.")
        {
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Filter", "F", "Steel Design Filter", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Input 0 is registered but SolveInstance never reads it, so the lists actually used
            // are at indices 1 to 3.
            pManager.AddGenericParameter("SG Filter", "F", "XXX FUTURE INPUT. It is not currently possible to specify a SpaceGass Filter.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Member Groups", "G", "Design for specific Member Groups only", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Properties", "P", "List of Section Properties to Filter", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases and Combos", "C", "Design for Specific Load Cases only. By Default steel will be designed for all Load Cases", GH_ParamAccess.list);
            // All four inputs are optional, so an unconnected input yields no data instead of
            // blocking the solve.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Each ID list stays null unless its GetDataList call succeeds. For example, with only
            // member groups connected, SGTaskFilter receives (null, group IDs, null).
            List<int> combinationIDs = null;
            List<int> memGrpIDs = null;
            List<int> setIDs = null;
            List<GH_SteelMemberGroup> start = new List<GH_SteelMemberGroup>();
            if (DA.GetDataList<GH_SteelMemberGroup>(1, start))
                memGrpIDs = start.ConvertAll(x => ((StructObj)x.Value).ID);
            List<GH_StructPropSec> profs = new List<GH_StructPropSec>();
            if (DA.GetDataList<GH_StructPropSec>(2, profs))
                setIDs = profs.ConvertAll(x => x.Value.ID);
            List<IGH_ComboCandidate> combos = new List<IGH_ComboCandidate>();
            if (DA.GetDataList<IGH_ComboCandidate>(3, combos))
                combinationIDs = combos.ConvertAll(x => x.ID);
            // The constructor takes cases, then member groups, then section properties, which is
            // input order 3, 1, 2 rather than 1, 2, 3.
            SGTaskFilter fil = new SGTaskFilter(combinationIDs, memGrpIDs, setIDs);
            DA.SetData(0, new GH_DesignTaskSteelFilter(fil));
        }
        /// <summary>
        /// Delegates entirely to the base class, so nothing extra is written for this component.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{84ABFC70-34E3-475C-9DEB-569C515CAC0D}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
