/*
 * Gives the SPACE GASS reader and writer a view of one analysis model. Each array property and
 * node helper forwards to the model's Collections object, which is looked up again on every
 * access, so this class caches nothing. The class itself holds only the units, the name and the
 * file path. The constructor must store the model before anything touches the collections, because
 * every accessor goes through it.
 */
using Rhino.Geometry;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The model's collections under the names the SPACE GASS reader and writer use; every array is the
    /// same storage as in the model's registry (Collections).
    /// </summary>
    public class StructCollections
    {
        /// <summary>Length units the file was written in.</summary>
        public class ModelUnits { internal Units.Length inputLengthUnit = Units.Length.Metres, inputDepUnit = Units.Length.Metres; }
        /// <summary>
        /// Owner whose Collections back every property here; if it is null, any property or helper
        /// below throws on access.
        /// </summary>
        internal StructureAnalysisModel mModel;
        /// <summary>
        /// Both lengths are metres until a file or a source copy sets them.
        /// </summary>
        internal ModelUnits mUnits = new ModelUnits();
        internal string mName = "", mFilePath = "";
        /// <summary>
        /// Read on each use, so replacing the model's Collections object redirects every property
        /// at once.
        /// </summary>
        ModelCollections c { get { return mModel.Collections; } }

        /// <summary>With src the new collections take every object of src under the same numbers.</summary>
        public StructCollections(StructureAnalysisModel m, StructCollections src)
        {
            // Set first, because CopyFrom below reaches the target collections through c, which
            // reads mModel.
            mModel = m;
            // Without a source, the collections stay as the model has them, and the units, name
            // and path keep their defaults.
            if (src == null) return;
            c.CopyFrom(src.c);
            // Units are copied field by field, so the two objects never share one ModelUnits
            // instance.
            mUnits.inputLengthUnit = src.mUnits.inputLengthUnit; mUnits.inputDepUnit = src.mUnits.inputDepUnit;
            mName = src.mName; mFilePath = src.mFilePath;
        }
        /// <summary>
        /// The node merge tolerance lives in the collections rather than here, so it travels with
        /// the same storage as the arrays.
        /// </summary>
        internal double nodeTol { get { return c.NodeTolerance; } set { c.NodeTolerance = value; } }
        internal StructureArray<StructNode> arrNodeSG { get { return c.Nodes; } }
        internal StructureArray<StructNode> arrNodeMasterSG { get { return c.MasterNodeSet; } }
        internal StructureArray<Member> arrElementSG { get { return c.Members; } }
        internal StructureArray<AreaElement> arrElement2DSG { get { return c.AreaElements; } }
        internal StructureArray<StructLine> arrLineSG { get { return c.Lines; } }
        internal StructureArray<StructLoad> arrLoadSG { get { return c.Loads; } }
        internal StructureArray<LumpedMassLoad> arrMassLoadSG { get { return c.MassLoads; } }
        internal StructureArray<StructLoadCase> arrLoadCaseSG { get { return c.LoadCases; } }
        internal StructureArray<StructLoadCaseCombination> hmLoadCombination { get { return c.CaseCombinations; } }
        internal StructureArray<LoadCaseGroup> arrLoadCaseGroupSG { get { return c.LoadCaseGroups; } }
        internal StructureArray<SGSect> arrSectPropSG { get { return c.Sections; } }
        internal StructureArray<StructMaterial> arrMatPropSG { get { return c.Materials; } }
        internal StructureArray<Struct2DProp> arr2DPropSG { get { return c.Props2D; } }
        internal StructureArray<StructList> arrListSG { get { return c.Lists; } }
        internal StructureArray<SGFilter> arrFilterSG { get { return c.Filters; } }
        /// <summary>
        /// The names are crossed: MasterNodes returns the constraints, and arrConstraintSG returns
        /// the rigid links.
        /// </summary>
        internal StructureArray<StructConstraint> MasterNodes { get { return c.Constraints; } }
        internal StructureArray<RigidLink> arrConstraintSG { get { return c.RigidLinks; } }
        internal StructureArray<SteelBeamDesign> arrColDesignSG { get { return c.SteelDesigns; } }
        internal StructureArray<StructGridLine> arrGridLineSG { get { return c.GridLines; } }
        internal StructureArray<StructGridPlane> arrGridPlaneSG { get { return c.GridPlanes; } }
        internal StructureArray<BuildingStory> arrBuildingStoreySG { get { return c.Storeys; } }
        internal StructureArray<StructArea> arrAreaSG { get { return c.Areas; } }
        internal StructureArray<StructPolyLine> arrPolyLineSG { get { return c.PolyLines; } }

        /// <summary>
        /// Hands allocation to the collections with tolerance tol; id goes by reference, and
        /// AllocateNode fills added.
        /// </summary>
        internal StructNode findOrAddNode(Point3d pt, ref int id, double tol, out bool added) { return c.AllocateNode(pt, ref id, tol, out added); }
        internal void addNode(StructNode n) { c.AddNode(n); }
        internal void addMember(Member m) { c.AddMember(m); }
        internal void addAreaElement(AreaElement e) { c.AddArea(e); }
        /// <summary>
        /// Resets the collections only when clear is true; false leaves the model untouched.
        /// </summary>
        internal void clearModel(bool clear) { if (clear) c.Reset(false); }
        /// <summary>
        /// The body is empty, so calling it has no effect.
        /// </summary>
        internal void refresh() { }
    }
}
