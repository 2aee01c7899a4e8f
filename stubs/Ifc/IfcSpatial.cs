// Replacement for the IFC toolkit (namespace ZenviNia.Ifc): entity roots, project, building, storeys,
// grids, placements and units.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Ifc
{
    public abstract class IfcEntity
    {
        [NonSerialized] internal DatabaseIfc mDatabase;
        [NonSerialized] internal int StepId;
        protected IfcEntity(DatabaseIfc db) { db.Add(this); }
        public DatabaseIfc Database { get { return mDatabase; } }
    }
    public abstract class IfcRoot : IfcEntity
    {
        public Guid Guid = Guid.NewGuid();
        public string Name = "", Description = "";
        protected IfcRoot(DatabaseIfc db) : base(db) { }
    }
    public abstract class IfcObjectDefinition : IfcRoot
    {
        /// <summary>The object this one is part of or contained in (aggregation or spatial containment).</summary>
        public IfcObjectDefinition Host;
        protected IfcObjectDefinition(DatabaseIfc db) : base(db) { }
        protected IfcObjectDefinition(IfcObjectDefinition host) : base(host.mDatabase) { Host = host; }
        public IfcPropertySet FindPropertySet(string name) { return mDatabase.OfType<IfcPropertySet>().FirstOrDefault(x => x.RelatedObject == this && x.Name == name); }
    }
    public abstract class IfcSpatialElement : IfcObjectDefinition
    {
        public IfcObjectPlacement ObjectPlacement;
        protected IfcSpatialElement(DatabaseIfc db) : base(db) { }
        protected IfcSpatialElement(IfcObjectDefinition host, IfcObjectPlacement placement) : base(host) { ObjectPlacement = placement; }
        /// <summary>The analysis model serving this element; unless strict, any analysis model of the database when none does.</summary>
        public IfcStructuralAnalysisModel FindStructAnalysisModel(bool strict)
        {
            IEnumerable<IfcStructuralAnalysisModel> models = mDatabase.OfType<IfcStructuralAnalysisModel>();
            return models.FirstOrDefault(x => x.ServicedBuilding == this) ?? (strict ? null : models.FirstOrDefault());
        }
    }
    public abstract class IfcFacility : IfcSpatialElement
    {
        protected IfcFacility(DatabaseIfc db) : base(db) { }
    }
    public class IfcBuilding : IfcFacility
    {
        public IfcBuilding(DatabaseIfc db, string name) : base(db)
        {
            Name = name;
            ObjectPlacement = new IfcLocalPlacement(null, new IfcAxis2Placement3D(new IfcCartesianPoint(db, 0, 0, 0)));
        }
    }
    public class IfcBuildingStorey : IfcSpatialElement
    {
        public double Elevation;
        public IfcBuildingStorey(IfcFacility host, string name, IfcObjectPlacement placement, IfcProductDefinitionShape shape) : base(host, placement) { Name = name; }
        public IfcBuildingStorey(IfcFacility host, string name, double elevation)
            : this(host, name, new IfcLocalPlacement(host.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(host.mDatabase, 0, 0, elevation))), null) { Elevation = elevation; }
    }
    public partial class IfcProject : IfcObjectDefinition
    {
        public string LongName = "";
        public IfcUnitAssignment UnitsInContext;
        public IfcSpatialElement mRootElement;
        public IfcProject(IfcSpatialElement root, string name, IfcUnitAssignment.Length length) : base(root.mDatabase)
        {
            Name = name;
            mRootElement = root;
            root.Host = this;
            UnitsInContext = new IfcUnitAssignment(mDatabase, length);
            mDatabase.Context = this;
        }
        public IfcSpatialElement RootElement() { return mRootElement; }
    }
    public class IfcUnitAssignment : IfcEntity
    {
        public enum Length { Metre }
        public List<IfcSIUnit> Units = new List<IfcSIUnit>();
        public IfcUnitAssignment(DatabaseIfc db, Length length) : base(db)
        {
            Units.Add(new IfcSIUnit(db, "LENGTHUNIT", null, length.ToString().ToUpperInvariant()));
        }
        /// <summary>Adds the SI units every structural file needs where no unit of that kind is assigned yet.</summary>
        public void ensureDefaults()
        {
            string[,] defaults = { { "AREAUNIT", "SQUARE_METRE" }, { "VOLUMEUNIT", "CUBIC_METRE" }, { "PLANEANGLEUNIT", "RADIAN" }, { "MASSUNIT", "GRAM" }, { "TIMEUNIT", "SECOND" }, { "FORCEUNIT", "NEWTON" }, { "PRESSUREUNIT", "PASCAL" }, { "THERMODYNAMICTEMPERATUREUNIT", "DEGREE_CELSIUS" } };
            for (int i = 0; i < defaults.GetLength(0); i++)
            {
                if (!Units.Any(x => x.UnitType == defaults[i, 0]))
                    Units.Add(new IfcSIUnit(mDatabase, defaults[i, 0], defaults[i, 1] == "GRAM" ? "KILO" : null, defaults[i, 1]));
            }
        }
    }
    public class IfcSIUnit : IfcEntity
    {
        public string UnitType, Prefix, Name;
        public IfcSIUnit(DatabaseIfc db, string unitType, string prefix, string name) : base(db) { UnitType = unitType; Prefix = prefix; Name = name; }
    }
    public class IfcGridAxis : IfcEntity
    {
        public string AxisTag;
        public List<IfcCartesianPoint> AxisCurve;
        public IfcGridAxis(DatabaseIfc db, string axisTag, Rhino.Geometry.Point3d start, Rhino.Geometry.Point3d end) : base(db)
        {
            AxisTag = axisTag;
            AxisCurve = new List<IfcCartesianPoint>() { new IfcCartesianPoint(db, start.X, start.Y, start.Z), new IfcCartesianPoint(db, end.X, end.Y, end.Z) };
        }
    }
    public class IfcGrid : IfcSpatialElement
    {
        public List<IfcGridAxis> UAxes, VAxes, WAxes;
        public IfcGrid(IfcSpatialElement host, List<IfcGridAxis> uAxes, List<IfcGridAxis> vAxes, List<IfcGridAxis> wAxes, List<int> lDp) : base(host, host.ObjectPlacement)
        {
            UAxes = uAxes;
            VAxes = vAxes;
            WAxes = wAxes;
        }
    }
    public class IfcCartesianPoint : IfcEntity
    {
        public List<double> Coordinates;
        public IfcCartesianPoint(DatabaseIfc db, double x, double y, double z) : base(db) { Coordinates = new List<double>() { x, y, z }; }
        public Rhino.Geometry.Point3d Location { get { return new Rhino.Geometry.Point3d(Coordinates[0], Coordinates[1], Coordinates[2]); } }
    }
    public abstract class IfcAxis2Placement : IfcEntity
    {
        public IfcCartesianPoint Location;
        protected IfcAxis2Placement(IfcCartesianPoint location) : base(location.mDatabase) { Location = location; }
    }
    public class IfcAxis2Placement3D : IfcAxis2Placement
    {
        public IfcAxis2Placement3D(IfcCartesianPoint location) : base(location) { }
    }
    public abstract class IfcObjectPlacement : IfcEntity
    {
        protected IfcObjectPlacement(DatabaseIfc db) : base(db) { }
    }
    public class IfcLocalPlacement : IfcObjectPlacement
    {
        public IfcObjectPlacement PlacementRelTo;
        public IfcAxis2Placement RelativePlacement;
        public IfcLocalPlacement(IfcObjectPlacement relativeTo, IfcAxis2Placement placement) : base(placement.mDatabase)
        {
            PlacementRelTo = relativeTo;
            RelativePlacement = placement;
        }
    }
    public class IfcProductDefinitionShape { }
}
