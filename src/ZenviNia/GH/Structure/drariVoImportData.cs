/*
 * Grasshopper component that turns exported structural-analysis text into model objects when its
 * button is pressed or its Active input is true. Input lines, or a file path, go to
 * valroLixUtil.extractModel along with empty lists, which that call fills while it builds the
 * returned model. Each filled list is then wrapped in its Goo type and written to the output whose
 * index matches the registration order. The Database Insert value is kept in a field between
 * solves, so ClearData can reset the shared plugin database and rerun the document after a run
 * that inserted data.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Elements = ZenviNia.Structure.Elements;
using Props = ZenviNia.Structure.Props;
using StructLoads = ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class drariVoImportData : valroLixButtonComponentSolveBase, valroLixImportModel
    {
        /// <summary>
        /// Holds the Database Insert value from the last run that read it. ClearData checks it to
        /// decide whether the shared database must be reset.
        /// </summary>
        private bool mAppendDatabase;
        public drariVoImportData() : base(valroLix.mPref + "ImportData", "ggID", "Import Structural Analysis Data", valroLix.mGHCat, valroLix.mGHSubCat) { }
        public override GH_Exposure Exposure
        {
            // Combining primary with obscure keeps the component in the primary group but flags it
            // as obscure.
            get { return GH_Exposure.primary | GH_Exposure.obscure; }
        }

        public override string getButtonText()
        {
            return "Import Data";
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Data or Filepath", "D", "Data Lines or Filepath to SG Export (" + ggPluginBasic.mExtText + ") File.", GH_ParamAccess.list);
            // Flatten merges every branch of input 0 into one list, so a whole tree of lines is
            // read as one data set in a single solve.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddBooleanParameter("Database Insert", "I", "Insert Data into Grasshopper Plugin Database, else used for reference", GH_ParamAccess.item, true);
            // Defaults to false. When wired true, the component runs without the button and also
            // sets the inherited mEnabled flag.
            pManager.AddBooleanParameter("Active", "A", "Set to True to override button function", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Model", "M", "The application Model for further decomposition", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Nodes", "Nodes", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Curve Elements", "Curve El", "Curve Elements", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Area Elements", "Area El", "Area Elements", GH_ParamAccess.list);
            pManager.AddGenericParameter("Material", "Materials", "Materials", GH_ParamAccess.list);
            pManager.AddGenericParameter("Section Properties", "SecProps", "Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Area Properties", "AreaProps", "Area Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Cases", "LoadCases", "Load Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Combinations", "Load Combinations", "Load Combinations", GH_ParamAccess.list);
            pManager.AddGenericParameter("Constraints", "Constraints", "Constraints NOT IMPLEMENTED YET", GH_ParamAccess.list);
            pManager.AddGenericParameter("Lists/Groups", "Lists", "Lists/Groups. Lists will be attempted to be generated from SG Filters, however will be split into separate Node, Member, Plate Lists. " + valroLixBasic.NewFeatureMsg(), GH_ParamAccess.list);
            pManager.AddGenericParameter("Axis", "Axis", "Axis" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool isActive = false;
            List<string> inMsg = new List<string>();
            if (DA.GetData(2, ref isActive) && isActive)
                mEnabled = true;
            // The single | evaluates ButtonActivate() on every solve, even when isActive is
            // already true. The && then reads input 0 only if one of them holds. If input 0 has no
            // data, GetDataList fails and no output is set.
            if ((ButtonActivate() | isActive) && DA.GetDataList(0, inMsg))
            {
                // The value is read before extraction so that ClearData later sees the insert
                // choice of this run. If the input gives no value, the previous field value stays.
                DA.GetData(1, ref mAppendDatabase);
                // These lists start empty and are filled by extractModel, which receives them as
                // arguments.
                List<StructNode> nodes = new List<StructNode>();
                List<Elements.IStructBeam> nodalSupports = new List<Elements.IStructBeam>();
                List<Elements.IStructFiniteElement> plates = new List<Elements.IStructFiniteElement>();
                List<StructMaterial> materials = new List<StructMaterial>();
                List<Props.StructPropSec> sections = new List<Props.StructPropSec>();
                List<Props.Struct2DProp> spaceProps = new List<Props.Struct2DProp>();
                List<ZenviNia.Structure.StructLists.StructList> lists = new List<ZenviNia.Structure.StructLists.StructList>();
                List<StructLoads.StructLoadCaseCombination> loadCombinations = new List<StructLoads.StructLoadCaseCombination>();
                List<StructLoads.StructLoadCase> loadCases = new List<StructLoads.StructLoadCase>();
                List<string> msgs = new List<string>();
                valroLixSettingsDocObject.EnsureSettings(this);
                // The argument order passes loadCases before loadCombinations. Swapping these two
                // lists would send cases to the combinations output and combinations to the cases
                // output. msgs is passed by ref and collects the extraction messages.
                StructureAnalysisModel model = valroLixUtil.extractModel(inMsg, mAppendDatabase, nodes, nodalSupports, plates, materials, sections, spaceProps, lists, loadCases,loadCombinations,  ref msgs);
                // Every extraction message becomes a warning rather than an error, so the outputs
                // below are still set.
                foreach (string m in msgs)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, m);
                DA.SetData(0, new GH_StructModel(model));
                DA.SetDataList(1, nodes.ConvertAll(x => new GH_Node(x)));
                // The IStructBeam items collected in nodalSupports go to output 2, Curve Elements,
                // wrapped as GH_Beam.
                DA.SetDataList(2, nodalSupports.ConvertAll(x => new GH_Beam(x)));
                DA.SetDataList(3, plates.ConvertAll(x => new GH_FiniteElem(x)));
                DA.SetDataList(4, materials.ConvertAll(x => new GH_StructMaterial(x)));
                DA.SetDataList(5, sections.ConvertAll(x => new GH_StructPropSec(x)));
                DA.SetDataList(6, spaceProps.ConvertAll(x => new GH_Struct2dProp(x)));
                DA.SetDataList(7, loadCases.ConvertAll(x => new GH_LoadCase(x)));
                DA.SetDataList(8, loadCombinations.ConvertAll(x => new GH_LoadCaseCombo(x)));
                // Lists go to index 10, matching the Lists/Groups output registered eleventh.
                DA.SetDataList(10, lists.ConvertAll(x => new GH_List(x)));
            }
        }
        public override void ClearData()
        {
            // A reset happens only when the last run inserted into the database. A run made with
            // Database Insert false leaves the database alone on clearing.
            if (mAppendDatabase)
            {
                // The flag is cleared before the reset, so any further ClearData call before the
                // next inserting run skips the reset.
                mAppendDatabase = false;
                valroLixUtil.resetDatabase();
                GH_Document doc = OnPingDocument();
                // A new solution with full expiry is requested only when the document is in
                // PostProcess, after a solution has finished. The whole document then recomputes
                // against the emptied database.
                if (doc != null && doc.SolutionState == GH_ProcessStep.PostProcess)
                    doc.NewSolution(true);
            }
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            // This fixed GUID identifies the component in saved definitions. Changing it stops
            // existing files from finding this component.
            get { return new Guid("ac977611-5d5c-4571-9eef-0cb60956b9e1"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.GWAExtract; }
        }
    }
}
