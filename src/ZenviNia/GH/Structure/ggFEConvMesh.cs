/*
 * Grasshopper component that turns a mesh into structural finite elements and nodes, using a list
 * of property IDs, optional orientation vectors and rotation angles, and optional generation
 * options. SolveInstance validates the properties before reading the mesh, then works out the node
 * coincidence tolerance in model units. It calls valroLixUtil.MeshGenFE, which returns the
 * elements, the nodes and a mesh of faces breaching shape checks, and these become the three
 * outputs. Element IDs are recorded in mExistData so that ClearData can release them when the
 * component recomputes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Rhino.Geometry;

using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class ggFEConvMesh : valroLixCompStructureElement
    {

        public ggFEConvMesh() : base(valroLix.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
            // Hidden turns off the component's geometry preview by default.
            Hidden = true;
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quinary; }
        }
        public override void ClearData()
        {
            // Releases each element recorded by earlier solves before the list is emptied and the
            // base data is cleared.
            foreach (int i in mExistData)
                valroLixUtil.releaseFE(i);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.list);
            // This line registers two inputs: Mesh at index 1 and Orientation at index 2.
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);                    pManager.AddVectorParameter("Orientation", "O", "Orientation Vectors for local axis", GH_ParamAccess.list);
            pManager[2].Optional = true;
            // Because of the default 0, an unconnected Angle input yields the single-item list
            // [0].
            pManager.AddNumberParameter("Angle", "A", "Local axis rotation angle in DEGREES", GH_ParamAccess.list, 0);
            pManager[3].Optional = true;
            pManager.AddGenericParameter("Options", "O", "Finite Element generation Options", GH_ParamAccess.item);
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
            pManager.Register_MeshParam("Mesh identifying faces breaching shape checks", "M", "Mesh identifying faces breaching shape checks");
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Mesh mesh = null;
            List<GH_Struct2dProp> structProps = new List<GH_Struct2dProp>();
            if (!DA.GetDataList(0, structProps))
                return;

            List<int> propIDs = new List<int>(structProps.Count);
            // An empty list, or any entry whose Value is null, raises an error and stops before
            // the mesh is read. Otherwise the IDs keep the input order, e.g. properties with IDs 3
            // and 5 give propIDs [3, 5].
            if (structProps.Count < 1)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                return;
            }
            for (int i = 0; i < structProps.Count; i++)
            { 
                if (structProps[i].Value == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "At least one valid property must be agggned");
                    return;
                }
                propIDs.Add(structProps[i].Value.ID);
            }

            int index = 1, prop = 1;
            if (DA.GetData(index++, ref mesh))
            {
                List<GH_Vector> vectors = new List<GH_Vector>();
                // Orientation may be unconnected; both lists are passed on as they are, even when
                // empty.
                DA.GetDataList(index++, vectors);
                List<Vector3d> or = vectors.ConvertAll(new Converter<GH_Vector, Vector3d>(delegate (GH_Vector x) { return x.Value; }));
                List<GH_Number> ghangles = new List<GH_Number>();
                DA.GetDataList(index++, ghangles);
                List<double> angles = ghangles.ConvertAll(new Converter<GH_Number, double>(delegate (GH_Number x) { return x.Value; }));
                FiniteElementOptions options = new FiniteElementOptions();
                GH_FiniteElemOptions ghOpt = new GH_FiniteElemOptions();
                // With no Options input, GetData returns false and the default
                // FiniteElementOptions is used.
                if (DA.GetData(index++, ref ghOpt))
                    options = ghOpt.Value;
                List<StructNode> nodes = new List<StructNode>();
                Mesh mABC = new Mesh();
                // The metre tolerance is scaled to model units, e.g. 0.001 m with mScaleToCAD 1000
                // gives 1.0. A negative mToleranceMetre instead takes the active document's
                // absolute tolerance, or 0.0001 when there is no document.
                double tol = options.mToleranceMetre * GGRhino.GGRhino.mScaleToCAD;
                if (options.mToleranceMetre < 0)
                {
                    Rhino.RhinoDoc rdoc = Rhino.RhinoDoc.ActiveDoc;
                    if (rdoc != null)
                        tol = rdoc.ModelAbsoluteTolerance;
                    else
                        tol = 0.0001;
                }
                // prop is passed here as the constant 1, alongside the low element and low node
                // values from the options.
                StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts(options.mLowElem, "", prop, Color.Empty, false, options.mLowNode, null, null, tol, 0);

                // options.mCorrection is passed as the flag argument and null as the cross-tie.
                // nodes and mABC are replaced through their out parameters.
                List<IStructFiniteElement> fe = valroLixUtil.MeshGenFE(propIDs, mesh, atts, out nodes, options.mCorrection, or, angles, null, out mABC);

                List<GH_FiniteElem> finElems = new List<GH_FiniteElem>(fe.Count);
                // Null entries are skipped, so output 0 and mExistData hold only created elements
                // and can be shorter than fe.
                for (int j = 0; j < fe.Count; j++)
                {
                    if (fe[j] != null)
                    {
                        mExistData.Add(fe[j].ID);
                        finElems.Add(new GH_FiniteElem(fe[j]));
                    }
                }
                DA.SetDataList(0, finElems);
                List<GH_Node> ghNodes = new List<GH_Node>(nodes.Count);
                for (int j = 0; j < nodes.Count; j++)
                    ghNodes.Add(new GH_Node(nodes[j]));
                DA.SetDataList(1, ghNodes);
                // The shape-check mesh is output only when MeshGenFE returns one.
                if (mABC != null)
                    DA.SetData(2, new GH_Mesh(mABC));
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{9a0fc35e-9e46-4507-85bd-a190ef56f490}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mGenFE; }
        }
    }
}
