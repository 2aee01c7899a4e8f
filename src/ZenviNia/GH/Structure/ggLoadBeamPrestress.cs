/*
 * Provides three Grasshopper components for beam prestress loads. The first reads the analysis
 * model held in a GH_StructModel and outputs every load returned by its PrestressLoads call, each
 * wrapped in a GH_StructPrestressLoad. The second unpacks one such wrapper into its case id,
 * element id and force. The third writes a new force into a load and passes the wrapper on. Loads
 * therefore usually come from the extract component first, and may then be modified and decomposed
 * in either order.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel.Types.Transforms;
using Rhino.Geometry;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class ggExtractLoadBeamPrestress : valroLixComp
    {
        /// <summary>
        /// Septenary exposure puts these load components in the seventh section of the
        /// subcategory's toolbar panel.
        /// </summary>
        public override Grasshopper.Kernel.GH_Exposure Exposure => Grasshopper.Kernel.GH_Exposure.septenary;

        public ggExtractLoadBeamPrestress() : base(valroLix.mPref + "ExtractLoadsPrestress", "ggELP", "Extract Prestress Loads from Model", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.TributoryLoad;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Model", "M", "Model from Import Data Component", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Prestress Loads", "L", "Prestress Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructModel mgmodel = null;
            // With no model connected, the component returns without a message and leaves the
            // output empty.
            if (!DA.GetData(0, ref mgmodel))
                return;

            StructureAnalysisModel model = mgmodel.mModel;
            // A wrapper that arrives but holds no model is reported as an error rather than
            // producing an empty list.
            if (model == null)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid model");
                return;
            }
            List<StructLoadBeamPrestress> lLoads = model.PrestressLoads();
            
            // Each load gets its own wrapper, so the list output has one item per load in the
            // order PrestressLoads returned them.
            DA.SetDataList(0, lLoads.Select(x => new GH_StructPrestressLoad(x)));

        }
        public override Guid ComponentGuid
        {
            get { return new Guid("de56a503-e44b-4b78-8a94-17664ca6ec0a"); }
        }
    }
    public class ggDecomposeLoadBeamPrestress : valroLixComp
    {
        public override Grasshopper.Kernel.GH_Exposure Exposure => Grasshopper.Kernel.GH_Exposure.septenary;

        public ggDecomposeLoadBeamPrestress() : base(valroLix.mPref + "DecomposeLoadsPrestress", "ggDLP", "Decompose Prestress Loads from Model", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.TributoryLoad;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prestress Load", "L", "Prestress Load", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Loaded Element", "E", "Loaded Element", GH_ParamAccess.item);
            pManager.AddNumberParameter("Prestress Force", "P", "Prestress Force", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructPrestressLoad gload = null;
            // The input uses item access, so Grasshopper calls SolveInstance once per incoming
            // load and each output gets one value per call.
            if (!DA.GetData(0, ref gload))
                return;
            StructLoadBeamPrestress load = gload.Value as StructLoadBeamPrestress;

            DA.SetData(0, load.CaseId);
            DA.SetData(1, load.ElementId);
            // getLoad is the reading counterpart of the SetLoad call used by the modify component
            // below.
            DA.SetData(2, load.getLoad());
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("d2e4c2b5-2187-41ef-8369-b1c53df6294d"); }
        }
    }
    public class ggModifyLoadBeamPrestress : valroLixComp
    {
        public override Grasshopper.Kernel.GH_Exposure Exposure => Grasshopper.Kernel.GH_Exposure.septenary;
        public ggModifyLoadBeamPrestress() : base(valroLix.mPref + "ModifyLoadPrestress", "ggDLP", "Modify Prestress Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        {
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.TributoryLoad;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prestress Load", "L", "Prestress Load", GH_ParamAccess.item);
            pManager.AddNumberParameter("Prestress Force", "P", "Prestress Force", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Prestress Load", "L", "Prestress Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructPrestressLoad gload = null;
            double force = 0;
            // Both inputs are required; if either is missing, nothing is output for that
            // iteration.
            if (!DA.GetData(0, ref gload))
                return;
            if (!DA.GetData(1, ref force))
                return;
            StructLoadBeamPrestress load = gload.Value as StructLoadBeamPrestress;
            // The force is written into the load object held by the incoming wrapper, and that
            // same wrapper is sent to the output; no new load object is created here.
            load.SetLoad(force);
            DA.SetData(0, gload);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("dbbc51c7-cd24-41a9-bcba-0518f0b0b8fa"); }
        }
    }
}
