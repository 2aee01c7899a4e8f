/*
 * Load cases and several load types move between semicolon text rows, scans of the active model
 * and IFC objects. A StructLoadCase is identified by mNum, finds its loads by matching LoadCaseId
 * across the active model's load list, and maps its TYPE to IFC action type and source when
 * ToIfcLoadCase builds and caches an IfcStructuralLoadCase. LumpedMassLoad and GravityLoad also
 * read rows keyed by their first field and scale the values by the model's ScaleFactors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZenviNia;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.StructLoads
{
	public class LoadCaseGroup : StructList
	{
		internal static string SeparatorText = ";";
		public LoadCaseGroup(int caseID, string title, List<int> cases) : base(caseID, title, StructListType.CASE, cases)
		{
		}
		public override string ToString()
		{
			// The row is the id, an empty field, the name in single quotes with apostrophes
			// stripped so the quoting stays balanced, then the getInts list with one string-table
			// entry swapped for another.
			return mNum.ToString() + ";;'" + mName.Replace("'", "") + "';" + getInts().Replace(StringTable.GetString(9126), StringTable.GetString(9124));
		}
	}
	public class StructLoadCase : StructLoadAggregate
	{
		///<summary>The types of load (for single Load Cases).</summary>
		public enum TYPE
		{
			///<summary>Dead load.</summary>
			DEAD,
			///<summary>Imposed Floor loadcase.</summary>
			IMPOSED,
			///<summary>Wind load for buildings.</summary>
			WIND,
			///<summary>Snow load for buildings.</summary>
			SNOW,
			///<summary>Notional loads.</summary>
			NOTIONAL,
			///<summary>Seismic load.</summary>
			SEISMIC,
			///<summary>Undefined load.</summary>
			UNDEF
		}

		///<summary>Alternative for StructLoadCase.TYPE.</summary>
		public enum TYPE2
		{
			///<summary>Undefined type.</summary>
			UNDEF = 0,
			///<summary>Self weight of permanent structures.</summary>
			PERM_SELF,
			///<summary>Weight of soil.</summary>
			PERM_SOIL,
			///<summary>Weight of structures to be represented as equivalent loads.</summary>
			PERM_EQUIV,
			///<summary>Prestressing.</summary>
			PRESTRESS,
			///<summary>Variable load on floors of buildings.</summary>
			VAR_IMP,
			///<summary>Variable load on roof of building.</summary>
			VAR_ROOF,
			///<summary>Variable load on buildings from wind.</summary>
			VAR_WIND,
			///<summary>Variable load on buildings from snow.</summary>
			VAR_SNOW,
			///<summary>Variable load from rain.</summary>
			VAR_RAIN,
			///<summary>Variable thermal load.</summary>
			VAR_TEMP,
			///<summary>Variable equivalent load.</summary>
			VAR_EQUIV,
			///<summary>Accidental load.</summary>
			ACCIDENTAL,
			///<summary>Accidental seismic load.</summary>
			EQE_ACC
		}
		internal static string TypeLabel = ";";
		private string mDescription = "";
		/// <summary>
		/// Null until ToIfcLoadCase runs; every later call replaces it.
		/// </summary>
		internal ZenviNia.Ifc.IfcStructuralLoadCase IfcLoadCase=null;
		internal List<StructLoad> Loads = new List<StructLoad>();
		///<summary>The type of load.</summary>
		public TYPE mType;
		///<summary>Whether the case is for a bridge or buildings.</summary>
		public bool mBridge = false;
		///<summary>A description of the case.</summary>
		public string Description { get { return mDescription; } set { mDescription = value; } }

		///<summary>Class constructor.</summary>
		///<param name="caseID">Load Case number.</param>
		///<param name="title">Title/Name of Load Case.</param>
		///<param name="notes">Description of Load Case.</param>
		public StructLoadCase(int caseID, string title, String notes) : base(caseID, title) { Description = notes; }
		public override string ToString()
		{
			return TitleString();
		}
		///<summary>Creates a string of the number, name and description.</summary>
		public string TitleString()
		{
			// Semicolons are stripped so the name and description cannot add fields, and the row
			// always ends in ';'. Example: mNum 3 and name "Dead;A" give "3;DeadA;" with an empty
			// description, and "3;DeadA;Self;" with description "Self".
			return  mNum.ToString() + ";" +  mName.Replace(";", "") + (string.IsNullOrEmpty(Description) ? ";" : (";" + Description.Replace(";", "") + ";"));
		}

		/// <summary>
		/// Any action source not listed, USERDEFINED included, maps to UNDEF.
		/// </summary>
		internal static TYPE ActionSourceToCaseType(ZenviNia.Ifc.IfcActionSourceTypeEnum a)
		{
			switch (a)
			{
				case ZenviNia.Ifc.IfcActionSourceTypeEnum.DEAD_LOAD_G:
					return TYPE.DEAD;
				case ZenviNia.Ifc.IfcActionSourceTypeEnum.LIVE_LOAD_Q:
					return TYPE.IMPOSED;
				case ZenviNia.Ifc.IfcActionSourceTypeEnum.WIND_W:
					return TYPE.WIND;
				case ZenviNia.Ifc.IfcActionSourceTypeEnum.SNOW_S:
					return TYPE.SNOW;
				case ZenviNia.Ifc.IfcActionSourceTypeEnum.SYSTEM_IMPERFECTION:
					return TYPE.NOTIONAL;
				case ZenviNia.Ifc.IfcActionSourceTypeEnum.EARTHQUAKE_E:
					return TYPE.SEISMIC;
				default:
					return TYPE.UNDEF;
			}
		}
		/// <summary>
		/// NOTIONAL and UNDEF both fall to USERDEFINED, so a case read from SYSTEM_IMPERFECTION is
		/// written back as USERDEFINED.
		/// </summary>
		internal static ZenviNia.Ifc.IfcActionSourceTypeEnum CaseTypeToActionSource(TYPE a)
		{
			switch (a)
			{
				case TYPE.DEAD:
					return ZenviNia.Ifc.IfcActionSourceTypeEnum.DEAD_LOAD_G;
				case TYPE.IMPOSED:
					return ZenviNia.Ifc.IfcActionSourceTypeEnum.LIVE_LOAD_Q;
				case TYPE.WIND:
					return ZenviNia.Ifc.IfcActionSourceTypeEnum.WIND_W;
				case TYPE.SNOW:
					return ZenviNia.Ifc.IfcActionSourceTypeEnum.SNOW_S;
				case TYPE.SEISMIC:
					return ZenviNia.Ifc.IfcActionSourceTypeEnum.EARTHQUAKE_E;
				default:
					return ZenviNia.Ifc.IfcActionSourceTypeEnum.USERDEFINED;
			}
		}
		/// <summary>
		/// DEAD is permanent; IMPOSED, WIND, SNOW and SEISMIC are variable; NOTIONAL and UNDEF
		/// become NOTDEFINED.
		/// </summary>
		internal static ZenviNia.Ifc.IfcActionTypeEnum CaseTypeToActionType(TYPE a)
		{
			switch (a)
			{
				case TYPE.DEAD:
					return ZenviNia.Ifc.IfcActionTypeEnum.PERMANENT_G;
				case TYPE.IMPOSED:
				case TYPE.WIND:
				case TYPE.SNOW:
				case TYPE.SEISMIC:
					return ZenviNia.Ifc.IfcActionTypeEnum.VARIABLE_Q;
				default:
					return ZenviNia.Ifc.IfcActionTypeEnum.NOTDEFINED;
			}
		}
		/// <summary>
		/// Each call creates a new IFC case in model a: it copies the Guid, stores the case number
		/// as the Description, and sets action type and source from mType.
		/// </summary>
		internal ZenviNia.Ifc.IfcStructuralLoadCase ToIfcLoadCase(ZenviNia.Ifc.IfcStructuralAnalysisModel a)
		{
			ZenviNia.Ifc.IfcStructuralLoadCase b = new Ifc.IfcStructuralLoadCase(a,mName);
			b.Guid = Guid;
			b.Description = mNum.ToString();
			IfcLoadCase = b;
			IfcLoadCase.ActionType = CaseTypeToActionType(mType);
			IfcLoadCase.ActionSource = CaseTypeToActionSource(mType);
			return IfcLoadCase;
		}
		public StructLoadCase()
		{
		}
		///<summary>Class constructor.</summary>
		///<param name="caseID">The number of the case.</param>
		///<param name="title">The name of the Load Case.</param>
		///<param name="type">The type of the Case.</param>
		///<param name="bridge">Whether it is bridge or buildings related.</param>
		public StructLoadCase(int caseID, string title, TYPE type, bool bridge) : this(caseID,title)
		{
			// These are assigned after the protected constructor has passed the number and title
			// to the base.
			mType = type;
			mBridge = bridge;
		}
		protected StructLoadCase(int caseID, string title) : base(caseID, title)
		{
		}
		public void retractLists()
		{
		}

		///<summary>Gets the loads that are part of this Load Case. The type names of the loads are added to types.</summary>
		///<param name="types">List to receive the type names of the loads.</param>
		///<returns>List of Loads in Load Case.</returns>
		public List<StructLoad> getLoads(List<string> types)
		{
			List<StructLoad> ret = new List<StructLoad>();
			// Reads the global active model, not the Loads field, so the result depends on which
			// model is active at the time of the call.
			foreach (StructLoad lc in ModelContext.ActiveModel.mStructLoads)
			{
				if (lc != null && mNum == lc.LoadCaseId)
				{
					// The types list must be non-null and is appended to, not cleared, so it
					// matches ret index for index only if it is passed in empty. Each entry is the
					// text after the last '.' of the full type name.
					types.Add(lc.GetType().ToString().Split('.').Last());
					ret.Add(lc);
				}
			}
			return ret;
		}
	}
}

internal class LumpedMassLoad : StructLoad, IStructPointLoad, IStructLoadDirected
{
	internal Rhino.Geometry.Vector3d Force,Moment;
	internal int NodeNumber;
	internal static string TypeKeyword = ";";
	public LumpedMassLoad()
	{
	}
	public LumpedMassLoad(int node, int caseID, int nodeNumber, Rhino.Geometry.Vector3d force, Rhino.Geometry.Vector3d moment) : base( node,caseID,0)
	{
		// Components below 1e-6 in magnitude become exactly 0, and an invalid vector becomes zero.
		// For example, a force of (1e-7, 5, -2e-7) is stored as (0, 5, 0).
		double tolerance = 1e-6;
		Force = force.IsValid ? new Rhino.Geometry.Vector3d(Math.Abs(force.X) < tolerance ? 0 : force.X, Math.Abs(force.Y) < tolerance ? 0 : force.Y, Math.Abs(force.Z) < tolerance ? 0 : force.Z) : Rhino.Geometry.Vector3d.Zero;
		Moment = moment.IsValid ? new Rhino.Geometry.Vector3d(Math.Abs(moment.X) < tolerance ? 0 : moment.X, Math.Abs(moment.Y) < tolerance ? 0 : moment.Y, Math.Abs(moment.Z) < tolerance ? 0 : moment.Z) : Rhino.Geometry.Vector3d.Zero;
		// NodeNumber is kept apart from the node passed to the base, and ToString writes
		// mAppliedTo, not NodeNumber.
		NodeNumber = nodeNumber;
	}
	internal LumpedMassLoad(int node, int caseID) : base( node, caseID,0)
	{
	}
	internal static LumpedMassLoad Parse(string str, ZenviNia.Structure.StructureModel.ScaleFactors scale) { return FromFields(ZenviNia.Structure.StructObj.getFields(str), scale); }
	internal static LumpedMassLoad FromFields(List<string> fields, ZenviNia.Structure.StructureModel.ScaleFactors scale)
	{
		if (fields==null) {return null; }
		// Moments scale by ForceScale times LengthScale squared: ForceScale 1000 and LengthScale
		// 0.001 give 1000 × 0.000001 = 0.001.
		double momentScale = scale.ForceScale * scale.LengthScale * scale.LengthScale;
		// Any first field other than GMNL, compared case-insensitively, yields null rather than an
		// exception.
		if (String.Compare(fields[0], "GMNL",true) != 0)
			return null;
		// fields[1] is the case and fields[2] the node, passed in the constructor's (node, case)
		// order. Fewer than nine fields throw on indexing, and non-numeric text throws from Parse.
		// These values skip the 1e-6 snapping of the public constructor.
		return new LumpedMassLoad(int.Parse(fields[2].Trim()), int.Parse(fields[1].Trim())) { Force = new Rhino.Geometry.Vector3d(double.Parse(fields[3].Trim(), ggBasic.ni) * scale.ForceScale, double.Parse(fields[4].Trim(), ggBasic.ni) * scale.ForceScale, double.Parse(fields[5].Trim(), ggBasic.ni) * scale.ForceScale), Moment = new Rhino.Geometry.Vector3d(double.Parse(fields[6].Trim(), ggBasic.ni) * momentScale, double.Parse(fields[7].Trim(), ggBasic.ni) * momentScale, double.Parse(fields[8].Trim(), ggBasic.ni) * momentScale) };
	}
	public override string ToString()
	{
		string a = LoadCaseId.ToString() + ";" + mAppliedTo.ToString() + ";";
		// Each component is divided by 1000, so X = 2000 is written as 2; an invalid force writes
		// a single ';' in place of its three fields.
		if (Force.IsValid)
			a += (Force.X / 1000).ToString(ggBasic.niDOT) + ";" + (Force.Y / 1000).ToString(ggBasic.niDOT) + ";" + (Force.Z / 1000).ToString(ggBasic.niDOT) + ";";
		else
			a += ";";
		// Unlike the force branch, the valid moment values end without a separator, so the ';'
		// padding that follows closes the last one.
		if (Moment.IsValid)
			a += (Moment.X / 1000).ToString(ggBasic.niDOT) + ";" + (Moment.Y / 1000).ToString(ggBasic.niDOT) + ";" + (Moment.Z / 1000).ToString(ggBasic.niDOT);
		else
			a += ";";
		return a + ";;;;;";
	}
	internal override StructListType GetListType() { return StructListType.NODE; }
}
internal class GravityLoad : StructLoadGravity
{
	internal GravityLoad(int caseID, Rhino.Geometry.Vector3d gravity) : base(caseID,gravity)
	{
	}
	public override string ToString()
	{
		return LoadCaseId.ToString() + ";" + SelfWeight.X.ToString(ggBasic.niDOT) + ";" + SelfWeight.Y.ToString(ggBasic.niDOT) + ";" + SelfWeight.Z.ToString(ggBasic.niDOT);
	}
	internal static string TypeKeyword = ";";
	internal static GravityLoad ParseGravity(List<string> fields, ZenviNia.Structure.StructureModel.ScaleFactors scale)
	{
		int count = fields.Count;
		if (count < 1) { return null; }
		if (String.Compare(fields[0], "GRAV", true) !=0)
			return null;
		// fields[1] is the case and fields[2] to fields[4] the vector, scaled by
		// AccelerationScale; five fields are required, and an empty list returns null above.
		Rhino.Geometry.Vector3d gravity = scale.AccelerationScale * new Rhino.Geometry.Vector3d(double.Parse(fields[2].Trim(), ggBasic.ni), double.Parse(fields[3].Trim(), ggBasic.ni), double.Parse(fields[4].Trim(), ggBasic.ni));
		return new GravityLoad(int.Parse(fields[1].Trim()), gravity);
	}
	/// <summary>
	/// Splits with TextFields.GetFields, whereas LumpedMassLoad uses StructObj.getFields.
	/// </summary>
	internal static GravityLoad Parse(string strDef, ZenviNia.Structure.StructureModel.ScaleFactors scale) { return ParseGravity(TextFields.GetFields(strDef), scale); }
}
internal class SpectralLoad : StructLoad
{
	internal int CaseId2, Index2;
	internal string Name = "", Title = "";
	internal Rhino.Geometry.Vector3d Direction = Rhino.Geometry.Vector3d.Unset;
	internal static string TypeKeyword = ";";
	public SpectralLoad()
	{
	}
	/// <summary>
	/// Name takes xFunction, Title takes yFunction, CaseId2 takes curveID and Direction takes
	/// refPt; Index2 is not set here and stays 0.
	/// </summary>
	public SpectralLoad(int loadCaseID, int curveID, string xFunction, string yFunction, Rhino.Geometry.Vector3d refPt) : base(0,loadCaseID, 0) { Name = xFunction; Title = yFunction; CaseId2 = curveID; Direction = refPt; }
	public override string ToString()
	{
		// Six empty fields follow the two names, then CaseId2, the Direction components and
		// Index2. With the parameterless constructor, Direction is still Unset and its components
		// are written as they are.
		return  LoadCaseId.ToString() + ";" + Name + ";" + Title + ";;;;;;;" + CaseId2.ToString() + ";" + Direction.X.ToString(ggBasic.niDOT) + ";" + Direction.Y.ToString(ggBasic.niDOT) + ";" + Direction.Z.ToString(ggBasic.niDOT) + ";" + Index2.ToString();
	}
}
internal class NodeDisplacementLoad : StructLoadNodeDisp
{
	internal Rhino.Geometry.Vector3d DisplacementVector, RotationVector;
	internal static string TypeKeyword = ";";
	/// <summary>
	/// The base receives DIRECTION.X and zeros, while the displacement and rotation are kept in the
	/// two vectors.
	/// </summary>
	public NodeDisplacementLoad(int caseID, int nodeNumber,Rhino.Geometry.Vector3d d, Rhino.Geometry.Vector3d r) : base(nodeNumber,caseID, 0, ZenviNia.Structure.DIRECTION.X,0)
	{
		DisplacementVector = d;
        RotationVector = r;
	}
    public override string ToString()
    {
        // Case, node and six components are written unscaled, unlike LumpedMassLoad's division by
        // 1000, followed by two empty fields.
        return LoadCaseId.ToString() + ";" + mAppliedTo.ToString() + ";" + DisplacementVector.X.ToString(ggBasic.niDOT) + ";" + DisplacementVector.Y.ToString(ggBasic.niDOT) + ";" + DisplacementVector.Z.ToString(ggBasic.niDOT) + ";" + RotationVector.X.ToString(ggBasic.niDOT) + ";" + RotationVector.Y.ToString(ggBasic.niDOT) + ";" + RotationVector.Z.ToString(ggBasic.niDOT) + ";;";
    }
}
