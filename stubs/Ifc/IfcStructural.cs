// Replacement for the IFC toolkit (namespace ZenviNia.Ifc): the structural analysis model, its members,
// connections and boundary conditions, measure values and property sets.
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Ifc
{
    public enum IfcAnalysisModelTypeEnum { LOADING_3D }
    public enum IfcStructuralCurveMemberTypeEnum { RIGID_JOINED_MEMBER, CABLE, TENSION_MEMBER, COMPRESSION_MEMBER }
    public enum IfcStructuralSurfaceMemberTypeEnum { SHELL }

    public class IfcStructuralAnalysisModel : IfcObjectDefinition
    {
        public IfcAnalysisModelTypeEnum PredefinedType;
        public IfcSpatialElement ServicedBuilding;
        public IfcStructuralAnalysisModel(IfcSpatialElement building, string name, IfcAnalysisModelTypeEnum type) : base(building.mDatabase)
        {
            Name = name;
            ServicedBuilding = building;
            PredefinedType = type;
        }
        public DatabaseIfc ety { get { return mDatabase; } }
        public DatabaseIfc m_ifcDoc { get { return mDatabase; } }
        /// <summary>The members or connections of this model.</summary>
        public IEnumerable<T> Items<T>() where T : IfcStructuralItem { return mDatabase.OfType<T>().Where(x => x.Model == this); }
        public class ConvertFromIfcOptions { }
    }
    public abstract class IfcStructuralItem : IfcObjectDefinition
    {
        public IfcStructuralAnalysisModel Model;
        protected IfcStructuralItem(IfcStructuralAnalysisModel model) : base(model.mDatabase) { Model = model; }
    }
    public abstract class IfcStructuralMember : IfcStructuralItem
    {
        public IfcMaterial Material;
        protected IfcStructuralMember(IfcStructuralAnalysisModel model, IfcMaterial material) : base(model) { Material = material; }
    }
    public class IfcStructuralCurveMember : IfcStructuralMember
    {
        public IfcStructuralCurveMemberTypeEnum PredefinedType;
        public IfcStructuralPointConnection Start, End;
        public List<double> Axis;
        /// <summary>The section's profile (in IFC associated through the member's material profile set).</summary>
        public IfcProfileDef Profile;
        public IfcStructuralCurveMember(IfcStructuralAnalysisModel model, IfcStructuralPointConnection start, IfcStructuralPointConnection end, IfcStructuralCurveMemberTypeEnum type, Vector3d axis, IfcMaterial material) : base(model, material)
        {
            Start = start;
            End = end;
            PredefinedType = type;
            Axis = new List<double>() { axis.X, axis.Y, axis.Z };
        }
    }
    public class IfcStructuralSurfaceMember : IfcStructuralMember
    {
        public IfcStructuralSurfaceMemberTypeEnum PredefinedType;
        public IfcFace Face;
        public double Thickness;
        public int Id;
        public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel model, IfcFace face, IfcStructuralSurfaceMemberTypeEnum type, double thickness, IfcMaterial material, int id) : base(model, material)
        {
            Face = face;
            PredefinedType = type;
            Thickness = thickness;
            Id = id;
        }
        /// <summary>The slab faces gathered for one storey, keyed by 2D property id.</summary>
        public class StoreyFaces
        {
            public IfcBuildingStorey Storey;
            public Dictionary<int, IfcConnectedFaceSet> Slabs = new Dictionary<int, IfcConnectedFaceSet>();
            public StoreyFaces(IfcBuildingStorey storey) { Storey = storey; }
        }
    }
    public class IfcStructuralPointConnection : IfcStructuralItem
    {
        public IfcVertexPoint Vertex;
        public int Id;
        public IfcBoundaryNodeCondition AppliedCondition;
        public IfcStructuralPointConnection(IfcStructuralAnalysisModel model, IfcVertexPoint vertex, int id, List<int> lDp) : base(model) { Vertex = vertex; Id = id; }
    }
    public class IfcBoundaryNodeCondition : IfcEntity
    {
        public string Name;
        public IfcTranslationalStiffnessSelect mTranslationalStiffnessX, mTranslationalStiffnessY, mTranslationalStiffnessZ;
        public IfcRotationalStiffnessSelect mRotationalStiffnessX, mRotationalStiffnessY, mRotationalStiffnessZ;
        public IfcBoundaryNodeCondition(DatabaseIfc db) : base(db) { }
        public IfcTranslationalStiffnessSelect TranslationalStiffnessX { get { return mTranslationalStiffnessX; } set { mTranslationalStiffnessX = value; } }
        public IfcTranslationalStiffnessSelect TranslationalStiffnessY { get { return mTranslationalStiffnessY; } set { mTranslationalStiffnessY = value; } }
        public IfcTranslationalStiffnessSelect TranslationalStiffnessZ { get { return mTranslationalStiffnessZ; } set { mTranslationalStiffnessZ = value; } }
        public IfcRotationalStiffnessSelect RotationalStiffnessX { get { return mRotationalStiffnessX; } set { mRotationalStiffnessX = value; } }
        public IfcRotationalStiffnessSelect RotationalStiffnessY { get { return mRotationalStiffnessY; } set { mRotationalStiffnessY = value; } }
        public IfcRotationalStiffnessSelect RotationalStiffnessZ { get { return mRotationalStiffnessZ; } set { mRotationalStiffnessZ = value; } }
    }
    /// <summary>A value written inline as IFCTYPE(value).</summary>
    public abstract class IfcValue
    {
        public object Value;
    }
    public class IfcIdentifier : IfcValue { public IfcIdentifier(string value) { Value = value; } }
    public class IfcMassMeasure : IfcValue { public IfcMassMeasure(double value) { Value = value; } }
    public class IfcRotationalMassMeasure : IfcValue { public IfcRotationalMassMeasure(double value) { Value = value; } }
    public class IfcLinearStiffnessMeasure : IfcValue { public IfcLinearStiffnessMeasure(double value) { Value = value; } }
    public class IfcRotationalStiffnessMeasure : IfcValue { public IfcRotationalStiffnessMeasure(double value) { Value = value; } }
    /// <summary>Either rigid (a boolean) or a stiffness measure.</summary>
    public class IfcTranslationalStiffnessSelect : IfcValue
    {
        public IfcTranslationalStiffnessSelect(bool rigid) { Value = rigid; }
        public IfcTranslationalStiffnessSelect(IfcLinearStiffnessMeasure stiffness) { Value = stiffness; }
    }
    public class IfcRotationalStiffnessSelect : IfcValue
    {
        public IfcRotationalStiffnessSelect(bool rigid) { Value = rigid; }
        public IfcRotationalStiffnessSelect(IfcRotationalStiffnessMeasure stiffness) { Value = stiffness; }
    }
    public abstract class IfcProperty : IfcEntity
    {
        public string Name;
        protected IfcProperty(DatabaseIfc db, string name) : base(db) { Name = name; }
    }
    public class IfcPropertySingleValue : IfcProperty
    {
        public IfcValue NominalValue;
        public IfcPropertySingleValue(DatabaseIfc db, string name, IfcValue value) : base(db, name) { NominalValue = value; }
    }
    public class IfcComplexProperty : IfcProperty
    {
        public string UsageName;
        public List<IfcProperty> HasProperties;
        public IfcComplexProperty(DatabaseIfc db, string name, string usageName, List<IfcProperty> properties) : base(db, name) { UsageName = usageName; HasProperties = properties; }
    }
    public class IfcPropertySet : IfcRoot
    {
        public IfcObjectDefinition RelatedObject;
        public List<IfcProperty> HasProperties;
        public IfcPropertySet(IfcObjectDefinition obj, string name, IfcProperty property) : base(obj.mDatabase)
        {
            Name = name;
            RelatedObject = obj;
            HasProperties = new List<IfcProperty>() { property };
        }
        public void addProperty(IfcProperty property) { HasProperties.Add(property); }
    }
}
