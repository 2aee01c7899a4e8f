/*
 * Imports a structural model from text lines or a file path on every solve that receives data,
 * with no button involved, and sends the extracted parts to separate outputs. SolveInstance passes
 * the flattened text and the Database Insert flag to valroLixUtil.extractModel, which fills one
 * list for each kind of object plus a message list. The lists are wrapped in their goo types and
 * written to the outputs. mAppendDatabase remembers the insert flag so that ClearData can later
 * reset the plugin database and start a fresh solution.
 */
using System;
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
	public class drariVoImportDataSS_OBSOLETE : valroLixCompProject, valroLixImportModel
    {
		/// <summary>
		/// Set from the Database Insert input during a solve and cleared again in ClearData.
		/// </summary>
		bool mAppendDatabase = false;
		public drariVoImportDataSS_OBSOLETE()
          : base(valroLix.mPref + "ImportData", "ggID", "Import Structural Analysis Data") { }
		public override GH_Exposure Exposure => GH_Exposure.hidden;
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
		{			
			pManager.AddTextParameter("Data", "D", "Data Lines or FilePath", GH_ParamAccess.list);
			// Flattening merges every branch into one list, so a whole data tree is read as a
			// single set of lines.
			pManager[0].DataMapping = GH_DataMapping.Flatten;
			pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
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
            pManager.AddGenericParameter("Analysis Cases", "AnalysisCases", "Analysis Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "Constraints", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "Lists", "Lists/Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "Axis" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.list);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			List<string> data = new List<string>();
			// Extraction happens only when input 0 yields data; with no button, every solve that
			// reaches this point runs the import again.
			if (DA.GetDataList(0, data))
			{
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
				// Settings are ensured before extraction on every import.
				ZenviNia.GH.Structure.valroLixSettingsDocObject.EnsureSettings(this);
				// The lists are filled in place, and dbg, passed by ref, gathers the extraction
				// messages.
				valroLixUtil.extractModel(data, mAppendDatabase, nodes, beams, finiteelems, materials, secprops, areas, lists, loadcases, combos, ref dbg);
				// Messages are raised as errors, but the outputs are still set from whatever was
				// extracted.
				foreach (string x in dbg)
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, x);
				DA.SetDataList(0, nodes.ConvertAll(x => new GH_Node(x)));
				DA.SetDataList(1, beams.ConvertAll(x => new GH_Beam(x)));
				DA.SetDataList(2, finiteelems.ConvertAll(x => new GH_FiniteElem(x)));
				DA.SetDataList(3, materials.ConvertAll(x => new GH_StructMaterial(x)));
				DA.SetDataList(4, secprops.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(5, areas.ConvertAll(x => new GH_Struct2dProp(x)));
                // Indices follow the registration order in RegisterOutputParams.
                DA.SetDataList(6, loadcases.ConvertAll(x => new GH_LoadCase(x)));
			}
		}
        public override void ClearData()
        {
            // Runs only when the last import inserted into the database; clearing the flag first
            // keeps a second ClearData from resetting again.
            if (mAppendDatabase)
            {
                mAppendDatabase = false;
                valroLixUtil.resetDatabase();
                GH_Document document = OnPingDocument();
                // NewSolution(true) expires every object and starts a new solution, but only when
                // a document exists and is in the PostProcess step.
                if (document != null && document.SolutionState == GH_ProcessStep.PostProcess)
                    document.NewSolution(true);
            }
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
          // Adds nothing to the base serialization.
          return base.Write(writer);
        }
        public override System.Guid ComponentGuid => new System.Guid("{D296A761-D5A8-4D55-9C7D-4846CDE5E3A1}");
		protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.GWAExtract;
	}
}
