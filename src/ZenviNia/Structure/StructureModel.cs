using System.Collections.Generic;
using Rhino;
using ZenviNia.Ifc;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Base of the analysis model: the registry of its objects (seen under several names), the shared
    /// drawing options and layers, and the unit scale factors.
    /// </summary>
    public class StructureModel
    {
        internal static StructDocOptions cStatic;
        internal static StructureLayers LayerManager = new StructureLayers();
        internal static StructDocOptions Settings { get { return cStatic; } }
        internal StructureLayers _structureLayers { get { return LayerManager; } }

        internal ModelCollections Collections;
        internal StructCollections cModelSG;
        internal ulong ModelId;
        internal double OffsetTolerance = 0.001;
        internal double mPointTol, vertNodes;
        internal int mFirstGroup = -1, mSecondGroup = -1;

        internal ModelCollections mCollections { get { return Collections; } }
        internal ModelCollections mSpaceGassInterface { get { return Collections; } }
        internal ModelCollections mLoadBook { get { return Collections; } }
        internal ModelCollections mStructLoad_Database { get { return Collections; } }
        internal ModelCollections mModel { get { return Collections; } }
        internal ModelCollections mStructureModel { get { return Collections; } }
        internal ModelCollections mAnalysisModel { get { return Collections; } }
        internal ModelCollections ActiveModel { get { return Collections; } }

        public StructureModel(double tol)
        {
            Collections = new ModelCollections(this as StructureAnalysisModel, tol);
            cModelSG = new StructCollections(this as StructureAnalysisModel, null);
        }

        /// <summary>Index of the document group of that name, added when create is set; -1 when none.</summary>
        internal int findGroup(string name, bool create)
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (doc == null || string.IsNullOrEmpty(name)) return -1;
            int i = doc.Groups.Find(name);
            if (i < 0 && create) i = doc.Groups.Add(name);
            return i;
        }

        /// <summary>
        /// Factors from the units of a file to metres, newtons and pascals; all 1 until the units line sets them.
        /// </summary>
        public class ScaleFactors
        {
            internal double modelToMetreFactor = 1, depthFactor = 1, modelToNewtonsFactor = 1, modelToPascalsFactor = 1, modelToMillimeterFactor = 1, modelToKNFactor = 1, modelToGravityFactor = 1;
            internal double LengthScale { get { return modelToMetreFactor; } }
            internal double ForceScale { get { return modelToNewtonsFactor; } }
            internal double force { get { return modelToNewtonsFactor; } }
            /// <summary>Accelerations in g when the units line says so, otherwise in file length units.</summary>
            internal double AccelerationScale { get { return modelToGravityFactor != 1 ? modelToGravityFactor : modelToMetreFactor; } }
        }
        /// <summary>IFC entities already made during one conversion, shared between the objects converted.</summary>
        public class IfcCache
        {
            internal Dictionary<int, IfcSlabType> SlabTypes = new Dictionary<int, IfcSlabType>();
            internal Dictionary<int, IfcProfileDef> Profiles = new Dictionary<int, IfcProfileDef>();
        }
        public class IfcConversionCache : IfcCache { }
    }
}
