/*
 * Grasshopper Goo wrappers that let SpaceGass steel-design settings, design codes, tasks, filters,
 * restraints, member groups, standard profiles, moving-load scenarios and user vehicle pressure
 * loads travel along Grasshopper wires. Each GH_Goo wrapper reports IsValid as true, and its
 * Duplicate makes no clone of its own: it hands the current Value to a new wrapper. Default
 * constructors either create a fresh value, and then ToString calls it directly, or leave Value
 * null, and then ToString returns an empty string. Serialization varies by type: Read returns true
 * or false without reading, and only the steel design options write any data.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.SpaceGass.Library;

namespace ZenviNia.GH.Structure
{
    public class GH_SteelDesignOptions : GH_Goo<SGSteelDesignTaskParams>
    {
        #region IGH_Goo stuff
        /// <summary>
        /// The parameterless constructor creates default params so Value is set. ToString below
        /// calls Value.ToString with no null check.
        /// </summary>
        public GH_SteelDesignOptions()
        {
            Value = new SGSteelDesignTaskParams();
        }
        
        internal GH_SteelDesignOptions(SGSteelDesignTaskParams r) : base(r) { }
        /// <summary>
        /// Passes the source's Value straight to the base, so the duplicate and the original wrap
        /// the same params object.
        /// </summary>
        internal GH_SteelDesignOptions(GH_SteelDesignOptions restr) : base(restr.Value) { }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_SteelDesignOptions(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        
        public override string TypeDescription
        {
            get { return "SteelDesignTaskOptions"; }
        }

        public override string TypeName
        {
            get { return "SteelDesignTaskOptions"; }
        }
        #endregion
        #region I/O
        /// <summary>
        /// Reports success without reading anything, so a loaded wrapper keeps the default params
        /// made by its constructor.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return true;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Stores the ToString text under chunk ReferenceData, item "Steel Design Options".
            // Read above does not consume it.
            writer.CreateChunk("ReferenceData").SetString("Steel Design Options", ToString());
            return true;
        }
        #endregion
    }

    public class GH_DesignCode : GH_Goo<SGSteelDesignCode>
    {
        #region IGH_Goo stuff
        /// <summary>
        /// No Value is assigned here; ToString returns an empty string until a value is set.
        /// </summary>
        public GH_DesignCode() : base() { }
        
        internal GH_DesignCode(SGSteelDesignCode r) : base(r) { }
        internal GH_DesignCode(GH_DesignCode task) : base(task.Value) { }
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_DesignCode(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        
        public override string TypeDescription
        {
            get { return "SpaceGass Design Code"; }
        }

        public override string TypeName
        {
            get { return "SpaceGass Design Code"; }
        }
        #endregion
        #region I/O
        /// <summary>
        /// Both I/O methods return true and touch no data, so a saved design code is not restored
        /// on load.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return true;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
        #endregion
    }

    public class GH_DesignTask : GH_Goo<SGSteelDesignTask>
    {
        #region IGH_Goo stuff
        /// <summary>
        /// Value stays null with this constructor, and ToString then returns an empty string.
        /// </summary>
        public GH_DesignTask() : base() { }
        
        internal GH_DesignTask(SGSteelDesignTask r) : base(r) { }
        internal GH_DesignTask(GH_DesignTask task) : base(task.Value) { }
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_DesignTask(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        
        public override string TypeDescription
        {
            get { return "SpaceGass Design Task"; }
        }

        public override string TypeName
        {
            get { return "SpaceGass Design Task"; }
        }
        #endregion
        #region I/O
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return true;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
        #endregion
    }

    public class GH_DesignTaskSteelFilter : GH_Goo<SGTaskFilter>
    {
        #region IGH_Goo stuff
        /// <summary>
        /// Unlike the design code and task wrappers, a default filter gets a new SGTaskFilter,
        /// which lets ToString call Value.ToString unguarded.
        /// </summary>
        public GH_DesignTaskSteelFilter() : base() { Value = new SGTaskFilter(); }
        
        internal GH_DesignTaskSteelFilter(SGTaskFilter r) : base(r) { }
        internal GH_DesignTaskSteelFilter(GH_DesignTaskSteelFilter task) : base(task.Value) { }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_DesignTaskSteelFilter(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        
        public override string TypeDescription
        {
            get { return "SpaceGass Design Task Filter"; }
        }

        public override string TypeName
        {
            get { return "SpaceGass Design Task Filter"; }
        }
        #endregion
        #region I/O
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return true;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
        #endregion
    }

    /// <summary>
    /// Starts the member-design wrappers. This one and the three below share one pattern: a public
    /// copy constructor, CastTo that refuses all conversions, Read returning false and Write
    /// writing nothing.
    /// </summary>
    public class GH_SteelRestraint : GH_Goo<SGSteelMemberRestraint>
    {
        #region IGH_Goo stuff
        public GH_SteelRestraint() { }
        public GH_SteelRestraint(SGSteelMemberRestraint a) : base(a) { }
        public GH_SteelRestraint(GH_SteelRestraint a) : base(a.Value) { }
        /// <summary>
        /// Sets target to default(T) and returns false for every T, so this wrapper offers no
        /// conversion to other types.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_SteelRestraint(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        
        public override string TypeDescription
        {
            get { return "SteelRestraint"; }
        }

        public override string TypeName
        {
            get { return "SteelRestraint"; }
        }
        #endregion
        #region I/O
        /// <summary>
        /// Returning false makes deserialization of this wrapper report failure. Write below
        /// returns true having stored nothing.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
        #endregion
    }

    public class GH_SteelMemberDesignAtts : GH_Goo<SGSteelMemberGroup.SGSteelMemberDesignOptions>
    {
        #region IGH_Goo stuff
        public GH_SteelMemberDesignAtts() { }
        public GH_SteelMemberDesignAtts(SGSteelMemberGroup.SGSteelMemberDesignOptions a) : base(a) { }
        public GH_SteelMemberDesignAtts(GH_SteelMemberDesignAtts a) : base(a.Value) { }
        /// <summary>
        /// Same refusal as the restraint wrapper: target becomes default(T) and no cast succeeds.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_SteelMemberDesignAtts(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        
        public override string TypeDescription
        {
            get { return "Steel Member Design Atts"; }
        }

        public override string TypeName
        {
            get { return "Steel Design Member Atts"; }
        }
        #endregion
        #region I/O
        /// <summary>
        /// Returns false on load, as for the restraint wrapper. Nothing is read back.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
        #endregion
    }

    public class GH_SteelMemberDesignParams : GH_Goo<SGSteelMemberGroup.SGSteelMemberDesignParams>
    {
        #region IGH_Goo stuff
        public GH_SteelMemberDesignParams() { }
        public GH_SteelMemberDesignParams(SGSteelMemberGroup.SGSteelMemberDesignParams a) : base(a) { }
        public GH_SteelMemberDesignParams(GH_SteelMemberDesignParams a) : base(a.Value) { }
        /// <summary>
        /// Declines every cast, leaving target at default(T).
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_SteelMemberDesignParams(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        
        public override string TypeDescription
        {
            get { return "Steel Member Design Params"; }
        }

        public override string TypeName
        {
            get { return "Steel Design Member Params"; }
        }
        #endregion
        #region I/O
        /// <summary>
        /// Load reports failure, and Write writes nothing, so these params are not kept in saved
        /// files.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
        #endregion
    }

    public class GH_SteelMemberGroup : GH_Goo<SGSteelMemberGroup>
    {
        #region IGH_Goo stuff
        public GH_SteelMemberGroup() { }
        public GH_SteelMemberGroup(SGSteelMemberGroup a) : base(a) { }
        public GH_SteelMemberGroup(GH_SteelMemberGroup a) : base(a.Value) { }
        /// <summary>
        /// Declines every cast. The group reaches other components only as this wrapper.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }
        public override IGH_Goo Duplicate()
        {
            return new GH_SteelMemberGroup(this);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        
        public override string TypeDescription
        {
            get { return "Steel Member Design Group"; }
        }

        public override string TypeName
        {
            get { return "SteelDesignMember"; }
        }
        #endregion
        #region I/O
        /// <summary>
        /// Reading fails and Write stores nothing, so a saved member group comes back without its
        /// data.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
        #endregion
    }

    public class GH_SGStandardProfile : GH_Goo<Section>
    {
        #region IGH_Goo stuff
        /// <summary>
        /// This is the only constructor, so every instance is built from a Section. ToString
        /// dereferences Value.Name.
        /// </summary>
        public GH_SGStandardProfile(Section val) : base(val) { }
        public override IGH_Goo Duplicate()
        {
            // Duplicate wraps the same Section object in a new wrapper.
            return new GH_SGStandardProfile(Value);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override string ToString()
        {
            // For a section whose Name is X, this returns "SpaceGassStdProfile(X)".
            return "SpaceGassStdProfile(" + Value.Name + ")";
        }
        public override string TypeDescription
        {
            get
            {
                return "SpaceGassStdProfile";
            }
        }
        public override string TypeName
        {
            get
            {
                return "SpaceGassStdProfile";
            }
        }
        #endregion
    }

    public class GH_MovingLoadScenarioCombine : GH_Goo<SGMovingLoadScenarioCombine>
    {
        #region GH_ Goo stuff
        /// <summary>
        /// A default instance wraps a new SGMovingLoadScenarioCombine, so ToString can call it
        /// without a null check.
        /// </summary>
        public GH_MovingLoadScenarioCombine()
        {
            Value = new SGMovingLoadScenarioCombine();
        }
        public GH_MovingLoadScenarioCombine(SGMovingLoadScenarioCombine a) : base(a) { }
        /// <summary>
        /// Unlike most wrappers here, this passes the wrapper itself to the GH_Goo base copy
        /// constructor rather than a.Value.
        /// </summary>
        public GH_MovingLoadScenarioCombine(GH_MovingLoadScenarioCombine a) : base(a) { }
        public GH_MovingLoadScenarioCombine DuplicateScenarioCombine()
        {
            return new GH_MovingLoadScenarioCombine(this);
        }
        public override string ToString()
        {
            // Tabs in the value's text become single spaces, so "A\tB" displays as "A B". The
            // scenario wrapper below returns its text unchanged.
            return Value.ToString().Replace("\t", " ");
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override IGH_Goo Duplicate()
        {
            // Duplicate delegates to DuplicateScenarioCombine, which goes through the copy
            // constructor above.
            return DuplicateScenarioCombine();
        }
        public override string TypeDescription
        {
            get { return "Moving Load Scenario Combine"; }
        }
        public override string TypeName
        {
            get { return "ML Scenario Combine"; }
        }
        #endregion
    }

    public class GH_MovingLoadScenario : GH_Goo<SGMovingLoadScenario>
    {
        #region GH_ Goo stuff
        /// <summary>
        /// Default instances hold a new SGMovingLoadScenario, so ToString never meets a null from
        /// this constructor.
        /// </summary>
        public GH_MovingLoadScenario()
        {
            Value = new SGMovingLoadScenario();
        }
        public GH_MovingLoadScenario(SGMovingLoadScenario a) : base(a) { }
        /// <summary>
        /// Passes the wrapper to the base copy constructor, as the combine wrapper does.
        /// </summary>
        public GH_MovingLoadScenario(GH_MovingLoadScenario a) : base(a) { }
        public GH_MovingLoadScenario DuplicateScenario()
        {
            return new GH_MovingLoadScenario(this);
        }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override IGH_Goo Duplicate()
        {
            return DuplicateScenario();
        }
        public override string TypeDescription
        {
            get { return "Moving Load Scenario Combine"; }
        }
        public override string TypeName
        {
            get { return "ML Scenario Combine"; }
        }
        #endregion
    }

    /// <summary>
    /// Derives from GH_StructObj rather than GH_Goo directly and also implements
    /// IGH_MovingLoadDefine.
    /// </summary>
    public class GH_StructUserVehiclePressure : GH_StructObj, IGH_MovingLoadDefine
    {
        /// <summary>
        /// Reads ID from the wrapped value each time it is asked. No copy is stored in the wrapper.
        /// </summary>
        public int ID { get { return Value.ID; } }
        public GH_StructUserVehiclePressure() { }
        public GH_StructUserVehiclePressure(SGUserVehiclePressureLoad v) : base(v) { }
    }
}
