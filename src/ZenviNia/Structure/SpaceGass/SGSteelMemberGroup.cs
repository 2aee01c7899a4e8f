/*
 * Holds a steel member design group and writes it out as one delimited text record. The main
 * constructor copies values from a design-parameter object and a design-options object into the
 * group's own fields, sharing the restraints object with the parameter object. ToString then emits
 * a fixed sequence of fields, turning booleans into table strings and enums into one-letter codes
 * through FileCode or into integer ordinals. It hands the restraint block to
 * SGSteelMemberRestraints.ToString, which lists each SGSteelMemberRestraint's position and type.
 * The two nested classes carry the same defaults as the group, apart from the units and the scan
 * code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rhino.Geometry;
using Rhino.FileIO;

using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.SpaceGass
{
    /// <summary>
    /// mID and mName, used in ToString, come from SteelBeamDesign.
    /// </summary>
    public class SGSteelMemberGroup : SteelBeamDesign
    {
        internal static string TypeLabel = StringTable.GetString(12909);
        public SGSteelMemberGroup() { }
        /// <summary>
        /// dp and dopt must both be non-null; mCantilever and the three group indices are not taken
        /// from either and keep their initial values.
        /// </summary>
        public SGSteelMemberGroup(int id, string name, string members, string description, SGSteelMemberDesignParams dp,SGSteelMemberDesignOptions dopt) : base(id, name)
        {
            Members = members;
            Description = description;
            
            DesignUnits = dp.Units;
            mCalculateLcMajor = dp.mCalculateLcMajor;
            mLcMajor = dp.mLcMajor;
            mBracedMajor = dp.mBracedMajor;
            mCalculateLcMinor = dp.mCalculateLcMinor;
            mLcMinor = dp.mLcMinor;
            mBracedMinor = dp.mBracedMinor;
            mCalculateLb = dp.mCalculateLb;
            mLbPositive = dp.mLbPositive;
            mLbNegative = dp.mLbNegative;
            mLoadHeightTop = dp.mLoadHeightTop;
            // Assigns the same restraints object rather than a copy, so later changes made through
            // dp.mRestraints also show in this group's output.
            mRestraints = dp.mRestraints;
            
            mHighStrengthGrade = dopt.mHighStrengthGrade;
            mScanCode = dopt.mScanCode;
            mNZSeismicCat = dopt.mNZSeismicCat;
            mISSeismicCat = dopt.mISSeismicCat;
            mMemberType = dopt.mMemberType;
            mEndConnectionType = dopt.mEndConnectionType;
            mAngleSectionType = dopt.mAngleSectionType;
            DesignDepth = dopt.DesignDepth;
            ConsiderEccentricity = dopt.ConsiderEccentricity;
            MaxBoltCount = dopt.MaxBoltCount;
            BoltDiameter = dopt.BoltDiameter;
        }
        /// <summary>
        /// Emits the fields in a fixed order, with one table string after the ID, another after the
        /// name, a third after the member list and a common separator between the rest; reordering
        /// terms changes the record layout.
        /// </summary>
        public override string ToString()
        { 
            // Each length field prints 1 when its calculate flag is set and the absolute stored
            // value otherwise: mCalculateLcMajor false with mLcMajor -2.5 writes 2.5. Seismic
            // categories and member type are written as enum ordinals, so Special_Moment_Frame
            // gives 4 and Brace gives 3.
            return mID + StringTable.GetString(13804) + mName + StringTable.GetString(13812) + Members + StringTable.GetString(13816) + (mHighStrengthGrade ? StringTable.GetString(12984) : StringTable.GetString(12986)) + StringTable.GetString(12990) + FileCode(DesignUnits) + StringTable.GetString(12990) + (mLoadHeightTop ? StringTable.GetString(12930) : StringTable.GetString(12988)) + StringTable.GetString(12990)
                + mScanCode + StringTable.GetString(12990) + (mCalculateLcMajor ? StringTable.GetString(12928) : StringTable.GetString(12986)) + StringTable.GetString(12990) + (mCalculateLcMajor ? 1 : Math.Abs(mLcMajor)) + StringTable.GetString(12990) + (mBracedMajor ? StringTable.GetString(12928) : StringTable.GetString(12986)) + StringTable.GetString(12990) + (mCalculateLcMinor ? StringTable.GetString(12928) : StringTable.GetString(12986)) + StringTable.GetString(12990) + (mCalculateLcMinor ? 1 : Math.Abs(mLcMinor)) + StringTable.GetString(12990)
                + (mBracedMinor ? StringTable.GetString(12928) : StringTable.GetString(12986)) + StringTable.GetString(12990) + (mCalculateLb ? StringTable.GetString(12928) : StringTable.GetString(12986)) + StringTable.GetString(12990) + (mCalculateLb ? 1 : Math.Abs(mLbPositive)) + StringTable.GetString(12990) + (mCalculateLb ? 1 : Math.Abs(mLbNegative)) + StringTable.GetString(12990) + mRestraints.ToString() + StringTable.GetString(12990)
                + FileCode(mAngleSectionType) + StringTable.GetString(12990) + FileCode(mEndConnectionType) + StringTable.GetString(12990) + (ConsiderEccentricity ? StringTable.GetString(12928) : StringTable.GetString(12986)) + StringTable.GetString(12990) + (DesignDepth ? StringTable.GetString(12945) : StringTable.GetString(12932)) + StringTable.GetString(12990) + MaxBoltCount.ToString() + StringTable.GetString(12990) + BoltDiameter.ToString() + StringTable.GetString(12990)
                + ((int)mISSeismicCat).ToString() + StringTable.GetString(12990) + ((int)mNZSeismicCat).ToString() + StringTable.GetString(12990) + ((int)mMemberType).ToString() + StringTable.GetString(12990) + mCantilever.ToString() + StringTable.GetString(12990)
                + GroupIndexOne.ToString() + StringTable.GetString(12990) +  GroupIndexTwo.ToString() + StringTable.GetString(12990) + GroupIndexThree.ToString();
        }
        /// <summary>
        /// Returns a one-character code: the first letter of the enum member's name, so Welded
        /// gives W, Relative gives R and Lipped gives L.
        /// </summary>
        static string FileCode(Enum value)
        {
            // Cross is written as X instead of the C its first letter would give.
            if (value is SGANGLESECTIONTYPE && (SGANGLESECTIONTYPE)value == SGANGLESECTIONTYPE.Cross)
                return "X";
            return value.ToString().Substring(0, 1);
        }
        /// <summary>
        /// FileCode writes these as A or R.
        /// </summary>
        public enum SGMEMBERGROUPUNITS { Absolute, Relative }
        /// <summary>
        /// These categories are written as integer ordinals, so member order fixes the codes, with
        /// Non_Seismic as 0.
        /// </summary>
        public enum SGISSEISMICCATEGORY { Non_Seismic, Ordinary_Concentrically_Braced_Frame, Special_Concentrically_Braced_Frame, Ordinary_Moment_Frame, Special_Moment_Frame }
        public enum SGNZSEISMICCATEGORY { Non_Seismic, Category_1_Member, Category_2_Member, Category_3_Member, Category_4_Member }
        public enum SGMEMBERTYPE { Non_Specific, Beam, Column, Brace }
        /// <summary>
        /// FileCode writes these as C, F, W, S or L.
        /// </summary>
        public enum SGENDCONNECTIONTYPE { Cleated, Fin, Welded, Splice, Lug }
        /// <summary>
        /// FileCode writes these as A, S, L or X.
        /// </summary>
        public enum SGANGLESECTIONTYPE { Angle, Single, Lipped, Cross }
        public SGISSEISMICCATEGORY mISSeismicCat = SGISSEISMICCATEGORY.Non_Seismic;
        public SGNZSEISMICCATEGORY mNZSeismicCat = SGNZSEISMICCATEGORY.Non_Seismic;
        public SGMEMBERTYPE mMemberType = SGMEMBERTYPE.Non_Specific;
        public SGENDCONNECTIONTYPE mEndConnectionType = SGENDCONNECTIONTYPE.Welded;
        public SGANGLESECTIONTYPE mAngleSectionType = SGANGLESECTIONTYPE.Angle;

        /// <summary>
        /// The parameterless constructor leaves this at Absolute, the enum's zero value, while
        /// SGSteelMemberDesignParams defaults to Relative.
        /// </summary>
        internal SGMEMBERGROUPUNITS DesignUnits;
        internal string Members;
        public bool mLoadHeightTop = false;
        public bool mHighStrengthGrade = false;
        /// <summary>
        /// Empty by default here, whereas SGSteelMemberDesignOptions starts from a table string.
        /// </summary>
        public string mScanCode = "";
        public bool mCalculateLcMajor = false;
        public double mLcMajor = -1;
        public bool mBracedMajor = true;
        public bool mCalculateLcMinor = false;
        public double mLcMinor = -1;
        public bool mBracedMinor = true;
        /// <summary>
        /// Lb is calculated by default, unlike the two effective lengths, so by default both Lb
        /// fields print as 1.
        /// </summary>
        public bool mCalculateLb = true;
        public double mLbPositive = -1;
        public double mLbNegative = -1;
        /// <summary>
        /// Each group starts with its own empty restraint set; the main constructor replaces it
        /// with the one held by dp.
        /// </summary>
        public SGSteelMemberRestraints mRestraints = new SGSteelMemberRestraints();
        internal string Description = "";
        internal bool DesignDepth = false;
        internal bool ConsiderEccentricity = false;
        /// <summary>
        /// No initializer, so this starts at 0.
        /// </summary>
        internal int MaxBoltCount;
        internal double BoltDiameter = 20;
        /// <summary>
        /// These three indices are the last fields ToString writes; no constructor in this class
        /// sets them.
        /// </summary>
        internal int GroupIndexOne = 0;
        internal int GroupIndexTwo = 0;
        internal int GroupIndexThree = 0;
        public int mCantilever = 0;
        /// <summary>
        /// Carries length, bracing, load height, restraint and unit settings into the group
        /// constructor.
        /// </summary>
        public class SGSteelMemberDesignParams
        {
            internal SGMEMBERGROUPUNITS Units = SGMEMBERGROUPUNITS.Relative;
            public bool mCalculateLcMajor = false;
            public double mLcMajor = -1;
            public bool mBracedMajor = true;
            public bool mCalculateLcMinor = false;
            public double mLcMinor = -1;
            public bool mBracedMinor = true;
            public bool mCalculateLb = true;
            public double mLbPositive = -1;
            public double mLbNegative = -1;
            public bool mLoadHeightTop = false;
            public SGSteelMemberRestraints mRestraints = new SGSteelMemberRestraints();
            public int mCantilever = 0;
            public SGSteelMemberDesignParams() { }
            public SGSteelMemberDesignParams(SGMEMBERGROUPUNITS units, bool calcLcMaj, double LcMajor, bool bracedMaj, bool calcLcMin, double LcMin, bool bracedMin, bool calcLb, double lbPos, double lbNeg, bool loadheighttop,SGSteelMemberRestraints restraints)
            {
                Units = units;
                mCalculateLcMajor = calcLcMaj;
                mLcMajor = LcMajor;
                mBracedMajor = bracedMaj;
                mCalculateLcMinor = calcLcMin;
                mLcMinor = LcMin;
                mBracedMinor = bracedMin;
                mCalculateLb = calcLb;
                mLbPositive = lbPos;
                mLbNegative = lbNeg;
                mLoadHeightTop = loadheighttop;
                mRestraints = restraints;
            }
        }
        /// <summary>
        /// Carries grade, scan code, seismic, member type, connection and bolt settings into the
        /// group constructor.
        /// </summary>
        public class SGSteelMemberDesignOptions
        {
            public bool mHighStrengthGrade = false;
            public string mScanCode = StringTable.GetString(10965);

            public SGNZSEISMICCATEGORY mNZSeismicCat = SGNZSEISMICCATEGORY.Non_Seismic;
            public SGISSEISMICCATEGORY mISSeismicCat = SGISSEISMICCATEGORY.Non_Seismic;
            public SGMEMBERTYPE mMemberType = SGMEMBERTYPE.Non_Specific;
            
            public SGENDCONNECTIONTYPE mEndConnectionType = SGENDCONNECTIONTYPE.Welded;
            public SGANGLESECTIONTYPE mAngleSectionType = SGANGLESECTIONTYPE.Angle;

            internal bool DesignDepth = false;
            internal bool ConsiderEccentricity = false;
            internal int MaxBoltCount;
            internal double BoltDiameter = 20;
            public SGSteelMemberDesignOptions() { }
            /// <summary>
            /// The parameter order differs from the field order, with designdepth and considereccen
            /// before the enums and nzcat before iscat, so callers must pass arguments in the order
            /// declared here.
            /// </summary>
            public SGSteelMemberDesignOptions(bool highstrength, string scancode, bool designdepth, bool considereccen, SGANGLESECTIONTYPE angletype, SGENDCONNECTIONTYPE connectiontype, int maxnumbolts,double typboltdiameter,SGNZSEISMICCATEGORY nzcat, SGISSEISMICCATEGORY iscat, SGMEMBERTYPE membertype)
            {
                mHighStrengthGrade = highstrength;
                mScanCode = scancode;
                mNZSeismicCat = nzcat;
                mISSeismicCat = iscat;
                mMemberType = membertype;
                mEndConnectionType = connectiontype;
                mAngleSectionType = angletype;
                DesignDepth = designdepth;
                ConsiderEccentricity = considereccen;
                MaxBoltCount = maxnumbolts;
                BoltDiameter = typboltdiameter;
            }
        }

    }
    /// <summary>
    /// Restraints for the top and the bottom, each made of a type at the start, a type at the end
    /// and a list of intermediate restraints.
    /// </summary>
    public class SGSteelMemberRestraints
    {
        public SGRESTRAINTTYPE mStartRestraintTop;
        public SGRESTRAINTTYPE mEndRestraintTop;
        public SGRESTRAINTTYPE mStartRestraintBot;
        public SGRESTRAINTTYPE mEndRestraintBot;
        public List<SGSteelMemberRestraint> mTopRestraints = new List<SGSteelMemberRestraint>();
        public List<SGSteelMemberRestraint> mBtmRestraints = new List<SGSteelMemberRestraint>();
        public SGSteelMemberRestraints() { }
        /// <summary>
        /// Parameters run start top, start bottom, end top, end bottom, unlike the field order;
        /// both lists are stored by reference, not copied.
        /// </summary>
        public SGSteelMemberRestraints(SGRESTRAINTTYPE starttop, SGRESTRAINTTYPE startbot, SGRESTRAINTTYPE endtop, SGRESTRAINTTYPE endbot, List<SGSteelMemberRestraint> inttop, List<SGSteelMemberRestraint> intbot)
        {
            mStartRestraintTop = starttop;
            mEndRestraintTop = endtop;
            mStartRestraintBot = startbot;
            mEndRestraintBot = endbot;
            mTopRestraints = inttop;
            mBtmRestraints = intbot;
        }
        /// <summary>
        /// Writes, for the top, the intermediate positions, then the start type, each intermediate
        /// type and the end type, and then the same for the bottom after another table string;
        /// types appear as their enum names.
        /// </summary>
        public override string ToString()
        {
            string str = StringTable.GetString(10820);
            // Positions are written as absolute values rounded to three decimals, with a separator
            // before every position but the first: positions 0.3333 and -0.5 give 0.333, the
            // separator, then 0.5.
            for (int i = 0; i < mTopRestraints.Count; i++)
                str += ((i == 0) ? "" : StringTable.GetString(10496)) + Math.Round(Math.Abs(mTopRestraints[i].mPos), 3).ToString();
            str += StringTable.GetString(10514) + mStartRestraintTop.ToString();
            // With an empty list, only the start and end types are written for this side.
            foreach (var item in mTopRestraints)
                str += item.mRetraintType.ToString();
            str += mEndRestraintTop.ToString() + StringTable.GetString(10595);
            for (int i = 0; i < mBtmRestraints.Count; i++)
                str += ((i == 0) ? "" : StringTable.GetString(10496)) + Math.Round(Math.Abs(mBtmRestraints[i].mPos), 3).ToString();
            str += StringTable.GetString(10514) + mStartRestraintBot.ToString();
            foreach (var item in mBtmRestraints)
                str += item.mRetraintType.ToString();
            str += mEndRestraintBot.ToString();
            return str;
        }
    }

    /// <summary>
    /// One intermediate restraint, with a position defaulting to 0.5 and a type defaulting to L.
    /// </summary>
    public class SGSteelMemberRestraint
    {
        public double mPos = 0.5;
        public SGRESTRAINTTYPE mRetraintType = SGRESTRAINTTYPE.L;
        public SGSteelMemberRestraint() { }
        public SGSteelMemberRestraint(double pos, SGRESTRAINTTYPE restrainttype)
        {
            mPos = pos;
            mRetraintType = restrainttype;
        }
    }
}
