/*
 * Imports a structural model from text lines or a file path when its button is pressed or its
 * Active input is true, and sends the extracted parts to separate outputs. SolveInstance passes
 * the flattened text and the Database Insert flag to valroLixUtil.extractModel, which fills one
 * list for each kind of object plus a list of messages. Each list is then wrapped in its
 * Grasshopper goo type. The insert flag stays in mAppendDatabase between solves, and ClearData
 * uses it to decide whether to call valroLixUtil.resetDatabase.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.Kernel;

using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.SpaceGass.Library;

using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Loads;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;


namespace ZenviNia.GH.Structure
{
	public class drariVoImportDataSS2_OBSOLETE : valroLixButtonComponentSolveBase, valroLixImportModel
    {
		/// <summary>
		/// Holds the Database Insert value from the last solve that ran an import; ClearData reads
		/// it and resets it.
		/// </summary>
		bool mAppendDatabase = false;
		public drariVoImportDataSS2_OBSOLETE()
          : base(valroLix.mPref + "ImportData", "ggID", "Import Structural Analysis Data", valroLix.mGHCat, valroLix.mGHSubCat) { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		public override string getButtonText() => "Import Data";
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{			
			pManager.AddTextParameter("Data or Filepath", "D", "Data Lines or Filepath to SG Export (" + ggPluginBasic.mExtText + ") File.", GH_ParamAccess.list);
			// Flattening merges every branch into one list, so a whole data tree is read as a
			// single set of lines.
			pManager[0].DataMapping = GH_DataMapping.Flatten;
			pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
            // Defaults to false, so unless Active is set, only the button starts an import.
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
		}
		protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
		{
			pManager.AddGeometryParameter("Nodes", "Nodes", "Structural Model Nodes", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Curve Elements", "Curve El", "Curve Elements", GH_ParamAccess.list);
			pManager.AddGeometryParameter("Area Elements", "Area El", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "Materials", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Properties", "SecProps", "Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "AreaProps", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LoadCases", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "Load Combinations", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "Constraints", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "Lists", "Lists/Groups. Lists will be attempted to be generated from SG Filters, however will be split into seperate Node, Member, Plate Lists. " + valroLixBasic.NewFeatureMsg(), GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "Axis" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.list);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
            bool active = false;
            List<string> data = new List<string>();
            // A true Active input also sets the inherited mEnabled flag before the import check.
            if (DA.GetData(2, ref active) && active)
                mEnabled = true;
            // The single | evaluates ButtonActivate() even when active is already true, so that
            // call runs on every solve; the import also needs at least one text item on input 0.
            if((ButtonActivate() | active) && DA.GetDataList(0, data))
			{
				// Read only here, so mAppendDatabase changes only on solves that actually run an
				// import.
				DA.GetData(1, ref mAppendDatabase);
				List<StructNode> nodes = new List<StructNode>();
				List<IStructBeam> beams = new List<IStructBeam>();
				List<IStructFiniteElement> finiteelems = new List<IStructFiniteElement>();
				List<StructMaterial> materials = new List<StructMaterial>();
				List<StructPropSec> secprops = new List<StructPropSec>();
                List<Struct2DProp> areas = new List<Struct2DProp>();
				List<StructList> lists = new List<StructList>(); 
                List<StructLoadCaseCombination> combos = new List<StructLoadCaseCombination>();
                List<StructLoadCase> loadcases = new List<StructLoadCase>();
                List<string> dbg = new List<string>();
				// Settings are ensured on every import, before extraction starts.
				ZenviNia.GH.Structure.valroLixSettingsDocObject.EnsureSettings(this);
				// The lists are filled in place, and dbg, passed by ref, collects the extraction
				// messages.
				valroLixUtil.extractModel(data, mAppendDatabase, nodes, beams, finiteelems, materials, secprops, areas, lists, loadcases, combos, ref dbg);
				// Every message is raised as an error, but the outputs below are still set from
				// whatever was extracted.
				foreach (string x in dbg)
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, x);
				DA.SetDataList(0, nodes.ConvertAll(x => new GH_Node(x)));
				DA.SetDataList(1, beams.ConvertAll(x => new GH_Beam(x)));
				DA.SetDataList(2, finiteelems.ConvertAll(x => new GH_FiniteElem(x)));
				DA.SetDataList(3, materials.ConvertAll(x => new GH_StructMaterial(x)));
				DA.SetDataList(4, secprops.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(5, areas.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(6, loadcases.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(7, combos.ConvertAll(x => new GH_LoadCaseCombo(x)));
                // Output indices follow the registration order in RegisterOutputParams, which puts
                // Lists/Groups at index 9.
                DA.SetDataList(9, lists.ConvertAll(x => new GH_List(x)));
			}
		}
        public override void ClearData()
        {
            // Runs only when the last import inserted into the database; the flag is cleared
            // first, so a repeated ClearData does not reset the database again.
            if (mAppendDatabase)
            {
                mAppendDatabase = false;
                valroLixUtil.resetDatabase();
                GH_Document document = OnPingDocument();
                // NewSolution(true) expires every object and starts a new solution; it is
                // requested only when a document exists and is in the PostProcess step.
                if (document != null && document.SolutionState == GH_ProcessStep.PostProcess)
                    document.NewSolution(true);
            }
            base.ClearData();
        }
        public override System.Guid ComponentGuid => new System.Guid("{76E543CB-2032-4267-AA08-46B40061C1C6}");
		protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.GWAExtract;
	}
}
