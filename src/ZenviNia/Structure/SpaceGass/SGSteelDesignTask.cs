/*
 * Describes a steel design task, meaning which design code to use and which load cases, member
 * groups and sections it covers, and writes it out as script text for a format version.
 * SGTaskFilter keeps each selection as an optional StructList and renders it with a
 * version-specific prefix, or as an empty string when that selection was not given.
 * SGSteelDesignTask joins the design code text with the case, section and member texts.
 * SGTaskFilter also supplies the case text that the analysis task uses.
 */
using System.Collections.Generic;
using ZenviNia.Structure.StructLists;
namespace ZenviNia.Structure.SpaceGass
{
	public class SGSteelDesignTaskParams
	{
		/// <summary>
		/// mSlendernessCheckLimit has no initializer and starts at 0, while the other limits
		/// default to 5 and 1, with 19 intermediate stations.
		/// </summary>
		public double mCompRatioLimit = 5, mLoadFactorLimit = 1, mSlendernessCheckLimit;
		public int mIntermediateStations = 19;
		public bool mAdjustMinorKeflange = true, mAdjustMinorKeRestraint = true;
		public SGSteelDesignTaskParams()
		{ }
		public SGSteelDesignTaskParams(int intermediatestations, double compratiolimit, double loadfactorlimit, double slenderchecklimit, bool minorKeFlange, bool minorKeRestraint)
		{
			mIntermediateStations = intermediatestations;
			mCompRatioLimit = compratiolimit;
			mLoadFactorLimit = loadfactorlimit;
			mSlendernessCheckLimit = slenderchecklimit;
			mAdjustMinorKeflange = minorKeFlange;
			mAdjustMinorKeRestraint = minorKeRestraint;
		}
	}
    public class SGTaskFilter
	{
		public int mFilter = 0;
		StructList mCaseSet = null, mGroupSet = null, mSectSet = null;
		/// <summary>
		/// Each summary is a looked-up string followed by the list text, or empty when its set is
		/// null.
		/// </summary>
		internal string CaseSummary { get { return mCaseSet != null ? StringTable.GetString(10744) + mCaseSet.getListText() : ""; } }
		internal string MemberSummary{ get { return mGroupSet != null ? StringTable.GetString(12833) + mGroupSet.getListText() : ""; } }
		internal string SectionSummary{ get { return mSectSet != null ? StringTable.GetString(12851) + mSectSet.getListText() : ""; } }
		public SGTaskFilter()
		{ }
		public SGTaskFilter(List<int> cases)
		{
			// A null list leaves its set null, which makes that set's text and summary empty. The
			// sets are built with ID -1 and an empty name.
			if(cases != null)
				mCaseSet = new StructList(-1, "", StructListType.CASE, cases);
		}
		public SGTaskFilter(List<int> cases, List<int> groups, List<int> sections) : this(cases)
		{
			if(groups != null)
				mGroupSet = new StructList(-1, "", StructListType.MEMBER, groups);
			if(sections != null)
				mSectSet = new StructList(-1, "", StructListType.SECTION, sections);
		}
		internal string CaseText(SGScriptBuilder.SGVERSION version)
		{
			if(mCaseSet == null)
				return "";

			string csl = mCaseSet.getListText();
			// Newer formats use a two-letter tag plus a looked-up suffix, while v12 and older use
			// a numeric code, e.g. "29 " followed by the list text.
			if(version > SGScriptBuilder.SGVERSION.v12)
				return "CS " + csl + StringTable.GetString(12924);
			return "29 " + csl;
		}
		internal string MemberText(SGScriptBuilder.SGVERSION version)
		{
			if(mGroupSet == null)
				return "";

			string gsl = mGroupSet.getListText();
			if(version > SGScriptBuilder.SGVERSION.v12)
				return "GS " + gsl + StringTable.GetString(12882);
			return "30 " + gsl;
		}
		internal string SectionText(SGScriptBuilder.SGVERSION version)
		{
			if(mSectSet == null)
				return "";

			string ssl = mSectSet.getListText();
			if(version > SGScriptBuilder.SGVERSION.v12)
				return "SS " + ssl + " 0";
			return "31 " + ssl;
		}
		internal string FilterText(SGScriptBuilder.SGVERSION version)
		{
			// A zero mFilter writes nothing; any other value is followed by " 0", so mFilter 3 at
			// v14 gives "TYPE 3 0".
			if(mFilter == 0)
				return "";

			string f = "";
			if(version <= SGScriptBuilder.SGVERSION.v12)
				f = "70 ";
			else
				f = "TYPE ";
			return f + mFilter.ToString() + " 0";
		}
	}
    public class SGSteelDesignTask
    {
		public SGSteelDesignCode mDesignCode = new SG4100DesignCode(false, true, true, true);
		public SGTaskFilter mDesignFilter = new SGTaskFilter();
		public SGSteelDesignTask()
		{ }
		public SGSteelDesignTask(SGSteelDesignCode code, SGTaskFilter filter)
		{
			mDesignCode = code;
			mDesignFilter = filter;
		}
		public override string ToString()
		{
			return ToString(SGScriptBuilder.SGVERSION.v14);
		}
		public string ToString(SGScriptBuilder.SGVERSION version)
		{
			// Parts come in the order code, cases, sections, members, each joined by " 0 " even
			// when empty, so the default task at v14 gives "41 1 0 1 1 1 0  0  0 ".
			string s = mDesignCode.ToString(version) + " 0 " ;
			s += mDesignFilter.CaseText(version) + " 0 " + mDesignFilter.SectionText(version) + " 0 " + mDesignFilter.MemberText(version);
			return s;
		}
	}
}
