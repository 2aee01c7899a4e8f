// Replacement for the IFC toolkit (namespace ZenviNia.Ifc): load groups, load cases, structural actions
// and the static loads they apply.
using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Ifc
{
    public enum IfcActionSourceTypeEnum { DEAD_LOAD_G, LIVE_LOAD_Q, SNOW_S, WIND_W, EARTHQUAKE_E, SYSTEM_IMPERFECTION, USERDEFINED }
    public enum IfcActionTypeEnum { PERMANENT_G, VARIABLE_Q, NOTDEFINED }
    public enum IfcStructuralCurveActivityTypeEnum { CONST, LINEAR, DISCRETE }

    /// <summary>A load group; with factors and groups it combines those groups (a load combination).</summary>
    public class IfcStructuralLoadGroup : IfcObjectDefinition
    {
        public IfcStructuralAnalysisModel Model;
        public IfcActionTypeEnum ActionType = IfcActionTypeEnum.NOTDEFINED;
        public IfcActionSourceTypeEnum ActionSource = IfcActionSourceTypeEnum.USERDEFINED;
        /// <summary>
        /// In IFC, the member groups of a combination and their factors are linked through
        /// group-assignment relationships; this stub stores them in the Factors and LoadGroups
        /// fields on the group itself.
        /// </summary>
        public List<double> Factors = new List<double>();
        public List<IfcStructuralLoadGroup> LoadGroups = new List<IfcStructuralLoadGroup>();
        protected IfcStructuralLoadGroup(IfcStructuralAnalysisModel model, string name) : base(model.mDatabase) { Model = model; Name = name; }
        public IfcStructuralLoadGroup(IfcStructuralAnalysisModel model, string name, List<double> factors, List<IfcStructuralLoadGroup> groups, bool flag) : this(model, name)
        {
            Factors = new List<double>(factors);
            LoadGroups = new List<IfcStructuralLoadGroup>(groups);
        }
    }
    public class IfcStructuralLoadCase : IfcStructuralLoadGroup
    {
        public List<double> SelfWeightCoefficients;
        public IfcStructuralLoadCase(IfcStructuralAnalysisModel model, string name) : base(model, name) { }
        public Vector3d SelfWeightVector { set { SelfWeightCoefficients = new List<double>() { value.X, value.Y, value.Z }; } }
        /// <summary>One action per member (null members are skipped).</summary>
        public void addLoad(string name, List<IfcStructuralCurveMember> members, IfcStructuralLoad load, bool global, bool projected, IfcStructuralCurveActivityTypeEnum type, List<int> lDp)
        {
            foreach (IfcStructuralCurveMember member in members)
            {
                if (member != null)
                    new IfcStructuralCurveAction(this, member, load, global, projected, type) { Name = name };
            }
        }
        public void addLoad(string name, List<IfcStructuralCurveMember> members, IfcStructuralLoad load, bool global, bool projected, List<int> lDp) { addLoad(name, members, load, global, projected, IfcStructuralCurveActivityTypeEnum.CONST, lDp); }
        public void addLoad(string name, List<IfcStructuralPointConnection> connections, IfcStructuralLoad load, bool global, List<int> lDp)
        {
            foreach (IfcStructuralPointConnection connection in connections)
            {
                if (connection != null)
                    new IfcStructuralPointAction(this, connection, load, global) { Name = name };
            }
        }
        public void jjl(string name, List<IfcStructuralCurveMember> members, IfcStructuralLoad load, bool global, bool projected, List<int> lDp) { addLoad(name, members, load, global, projected, lDp); }
        public void jjm(string name, List<IfcStructuralCurveMember> members, IfcStructuralLoad load, bool global, bool projected, IfcStructuralCurveActivityTypeEnum type, List<int> lDp) { addLoad(name, members, load, global, projected, type, lDp); }
        public void jjn(string name, List<IfcStructuralSurfaceMember> members, IfcStructuralLoad load, bool global, bool projected, List<int> lDp)
        {
            foreach (IfcStructuralSurfaceMember member in members)
            {
                if (member != null)
                    new IfcStructuralSurfaceAction(this, member, load, global, projected) { Name = name };
            }
        }
    }
    public abstract class IfcStructuralAction : IfcRoot
    {
        /// <summary>
        /// IFC links an action to its member through a connects-activity relationship and to its
        /// load case through group assignment; this stub stores both as plain fields.
        /// </summary>
        public IfcStructuralLoadGroup LoadCase;
        public IfcStructuralItem AssignedTo;
        public IfcStructuralLoad AppliedLoad;
        public bool GlobalAxes, Projected;
        protected IfcStructuralAction(IfcStructuralLoadGroup loadCase, IfcStructuralItem item, IfcStructuralLoad load, bool global, bool projected) : base(loadCase.mDatabase)
        {
            LoadCase = loadCase;
            AssignedTo = item;
            AppliedLoad = load;
            GlobalAxes = global;
            Projected = projected;
        }
    }
    public class IfcStructuralCurveAction : IfcStructuralAction
    {
        public IfcStructuralCurveActivityTypeEnum PredefinedType;
        public IfcStructuralCurveAction(IfcStructuralLoadGroup loadCase, IfcStructuralCurveMember member, IfcStructuralLoad load, bool global, bool projected, IfcStructuralCurveActivityTypeEnum type) : base(loadCase, member, load, global, projected) { PredefinedType = type; }
    }
    public class IfcStructuralPointAction : IfcStructuralAction
    {
        public IfcStructuralPointAction(IfcStructuralLoadGroup loadCase, IfcStructuralPointConnection connection, IfcStructuralLoad load, bool global) : base(loadCase, connection, load, global, false) { }
    }
    public class IfcStructuralSurfaceAction : IfcStructuralAction
    {
        public IfcStructuralSurfaceAction(IfcStructuralLoadGroup loadCase, IfcStructuralSurfaceMember member, IfcStructuralLoad load, bool global, bool projected) : base(loadCase, member, load, global, projected) { }
    }
    public abstract class IfcStructuralLoad : IfcEntity
    {
        public string Name = "";
        protected IfcStructuralLoad(DatabaseIfc db) : base(db) { }
    }
    public class IfcStructuralLoadSingleForce : IfcStructuralLoad
    {
        public double ForceX, ForceY, ForceZ, MomentX, MomentY, MomentZ;
        public IfcStructuralLoadSingleForce(DatabaseIfc db) : base(db) { }
        public Vector3d Force { get { return new Vector3d(ForceX, ForceY, ForceZ); } set { ForceX = value.X; ForceY = value.Y; ForceZ = value.Z; } }
        public Vector3d Moment { get { return new Vector3d(MomentX, MomentY, MomentZ); } set { MomentX = value.X; MomentY = value.Y; MomentZ = value.Z; } }
    }
    public class IfcStructuralLoadLinearForce : IfcStructuralLoad
    {
        public double LinearForceX, LinearForceY, LinearForceZ, LinearMomentX, LinearMomentY, LinearMomentZ;
        public IfcStructuralLoadLinearForce(DatabaseIfc db) : base(db) { }
        public IfcStructuralLoadLinearForce(DatabaseIfc db, double forceX, double forceY, double forceZ, double momentX, double momentY, double momentZ) : base(db)
        {
            LinearForce = new Vector3d(forceX, forceY, forceZ);
            LinearMoment = new Vector3d(momentX, momentY, momentZ);
        }
        public Vector3d LinearForce { get { return new Vector3d(LinearForceX, LinearForceY, LinearForceZ); } set { LinearForceX = value.X; LinearForceY = value.Y; LinearForceZ = value.Z; } }
        public Vector3d LinearMoment { get { return new Vector3d(LinearMomentX, LinearMomentY, LinearMomentZ); } set { LinearMomentX = value.X; LinearMomentY = value.Y; LinearMomentZ = value.Z; } }
    }
    public class IfcStructuralLoadPlanarForce : IfcStructuralLoad
    {
        public double PlanarForceX, PlanarForceY, PlanarForceZ;
        public IfcStructuralLoadPlanarForce(DatabaseIfc db) : base(db) { }
        public Vector3d PlanarForce { get { return new Vector3d(PlanarForceX, PlanarForceY, PlanarForceZ); } set { PlanarForceX = value.X; PlanarForceY = value.Y; PlanarForceZ = value.Z; } }
    }
    public class IfcStructuralLoadTemperature : IfcStructuralLoad
    {
        public double DeltaTConstant, DeltaTY, DeltaTZ;
        public IfcStructuralLoadTemperature(DatabaseIfc db, double deltaTConstant, double deltaTY, double deltaTZ) : base(db) { DeltaTConstant = deltaTConstant; DeltaTY = deltaTY; DeltaTZ = deltaTZ; }
    }
    /// <summary>Loads at locations along a member: one location for a point load, two for a varying load.</summary>
    public class IfcStructuralLoadConfiguration : IfcStructuralLoad
    {
        public List<IfcStructuralLoad> Values;
        /// <summary>
        /// In the IFC4 schema, Locations is a list of lists holding one or two lengths each; this
        /// stub keeps one flat list of doubles, one per value.
        /// </summary>
        public List<double> Locations;
        public IfcStructuralLoadConfiguration(IfcStructuralLoad load, double location) : base(load.mDatabase) { Values = new List<IfcStructuralLoad>() { load }; Locations = new List<double>() { location }; }
        public IfcStructuralLoadConfiguration(IfcStructuralLoad load1, double location1, IfcStructuralLoad load2, double location2) : base(load1.mDatabase)
        {
            Values = new List<IfcStructuralLoad>() { load1, load2 };
            Locations = new List<double>() { location1, location2 };
        }
    }
}
