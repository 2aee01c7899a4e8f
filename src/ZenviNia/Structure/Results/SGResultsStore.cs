/*
 * Reads a text results export line by line into typed result lists. LoadFile hands each line to
 * processLine, which compares it with section header texts from the string table and calls the
 * matching section reader. Each reader consumes data rows until the field count changes or the
 * file ends. It then passes the first non-matching line back to processLine, so sections chain by
 * recursion and that line is not lost. Import options decide which rows are stored, but rows of
 * skipped sections are still read through. Member division rows only extend member actions that
 * were read earlier in the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenviNia.Structure.SpaceGass;
namespace ZenviNia.Structure.Results
{
	public class SGResultsStore
	{
		/// <summary>
		/// Set only after every line has been read without an exception.
		/// </summary>
		internal bool IsLoaded = false;
		internal string FilePath = "";
		/// <summary>
		/// Member end actions grouped by load case. processMemberDivision later inserts
		/// intermediate stations into these entries, matching members by result ID.
		/// </summary>
		internal SGLoadCaseResult<MemberActionResult> MemberActionsByCase = new SGLoadCaseResult<MemberActionResult>();
		internal SGLoadCaseResult<MemberActionResult> MemberResultsByCase = new SGLoadCaseResult<MemberActionResult>();
		internal SGLoadCaseResult<ResultNodeReactionForce> NodeReactionForceResults = new SGLoadCaseResult<ResultNodeReactionForce>();
		internal SGLoadCaseResult<ResultNodeReactionMoment> NodeReactionMomentResults = new SGLoadCaseResult<ResultNodeReactionMoment>();
		internal SGLoadCaseResult<ResultNodeDisplacement> NodeDisplacementResults = new SGLoadCaseResult<ResultNodeDisplacement>();
		internal List<ResultNodeDisplacement> NodeDisplacements = new List<ResultNodeDisplacement>();
		internal List<ResultNodeReactionForce> NodeReactionForces = new List<ResultNodeReactionForce>();
		internal List<ResultNodeReactionMoment> NodeReactionMoments = new List<ResultNodeReactionMoment>();
		internal List<MemberActionResult> MemberResults = new List<MemberActionResult>();
		internal List<DynamicFrequencyResult> DynamicFrequencies = new List<DynamicFrequencyResult>();
		internal List<DynamicModeShapeResult> DynamicModeShapes = new List<DynamicModeShapeResult>();
		internal List<SGBucklingFactorResult> BucklingFactors = new List<SGBucklingFactorResult>();
		internal List<SteelMemberDesignResult> SteelMemberDesigns = new List<SteelMemberDesignResult>();
		/// <summary>
		/// Each section reader checks the matching flag for every row before storing it.
		/// </summary>
		public SGResultsOptions mImportOptions = new SGResultsOptions();
		#region Constructors
		public SGResultsStore()
		{ }
		public SGResultsStore(string filepath)
		{
			FilePath = filepath;
		}
		public SGResultsStore(string filepath, SGResultsOptions resultImportOptions) : this(filepath)
		{
			mImportOptions = resultImportOptions;
		}
		#endregion
		#region Methods
		internal void LoadFile()
		{
			// A missing path throws with a string-table message before any state is changed.
			if (!File.Exists(FilePath))
				throw new Exception(StringTable.GetString(23617));
			using (StreamReader r = new StreamReader(FilePath))
			{
				string line = r.ReadLine();
				while (line != null)
				{
					// processLine may consume many lines before it returns, and the next ReadLine
					// continues after them.
					processLine(r, line);
					line = r.ReadLine();
				}
				IsLoaded = true;
				r.Close();
			}
		}

		/// <summary>
		/// Lines that match no header are ignored. Only the member division header is compared
		/// case-sensitively. A null line returns at once, which happens when the line after a title
		/// header is the end of file.
		/// </summary>
		private void processLine(StreamReader r, string line)
		{
			if (line == null)
				return;
			if (string.Compare(line, StringTable.GetString(24023), true) == 0)
				processNodeDisplacement(r);
			else if (string.Compare(line, StringTable.GetString(23841), true) == 0)
				processNodeReaction(r);
			else if (string.Compare(line, StringTable.GetString(23826), true) == 0)
				processMemberAction(r);
			else if (string.Compare(line, StringTable.GetString(23912)) == 0)
				processMemberDivision(r);
			else if (string.Compare(line, StringTable.GetString(23889), true) == 0)
				processResultTitle(r);
			else if (string.Compare(line, StringTable.GetString(23223), true) == 0)
				processBucklingFactorHeader(r);
			else if (string.Compare(line, StringTable.GetString(23441), true) == 0)
				processDynamicFrequencies(r);
			else if (string.Compare(line, StringTable.GetString(23533), true) == 0)
				processDynamicModes(r);
			else if (string.Compare(line, StringTable.GetString(23511), true) == 0)
				processSteelNodeDesign(r);
		}

		private void processNodeDisplacement(StreamReader r)
		{
			string line = r.ReadLine();
			List<string> strs = TextFields.splitOutsideParentheses(line);
			int num = strs.Count;
			// A first row with three or fewer fields counts as no data, and the line goes straight
			// to processLine. With a first row of 5 fields, every following 5-field row is read,
			// and the first row with another count ends the section.
			if (num > 3)
			{
				do
				{
					// Rows are read and split even when displacements are not imported, so the
					// section is skipped as a whole.
					if (mImportOptions.mNodeDisplacements)
						NodeDisplacements.Add(new ResultNodeDisplacement(int.Parse(strs[1]), int.Parse(strs[0]), double.Parse(strs[2], ggBasic.niDOT), double.Parse(strs[3], ggBasic.niDOT), double.Parse(strs[4], ggBasic.niDOT)));
					line = r.ReadLine();
					if (line == null)
						return;
					strs = TextFields.splitOutsideParentheses(line);
				}
				while (strs.Count == num);
			}
			processLine(r, line);
		}

		private void processNodeReaction(StreamReader r)
		{
			string line = r.ReadLine();
			List<string> strs = TextFields.splitOutsideParentheses(line);
			int count = strs.Count;
			if (count > 3)
			{
				do
				{
					// Each row gives a force from fields 2-4 and a moment from fields 5-7, both
					// built from fields 1 and 0. The two lists grow together, so index i matches
					// in both.
					if (mImportOptions.mNodeReactions)
					{
						NodeReactionForces.Add(new ResultNodeReactionForce(int.Parse(strs[1]), int.Parse(strs[0]), double.Parse(strs[2], ggBasic.niDOT), double.Parse(strs[3], ggBasic.niDOT), double.Parse(strs[4], ggBasic.niDOT)));
						NodeReactionMoments.Add(new ResultNodeReactionMoment(int.Parse(strs[1]), int.Parse(strs[0]), double.Parse(strs[5], ggBasic.niDOT), double.Parse(strs[6], ggBasic.niDOT), double.Parse(strs[7], ggBasic.niDOT)));
					}
					line = r.ReadLine();
					if (line == null)
						return;
					strs = TextFields.splitOutsideParentheses(line);
				}
				while (strs.Count == count);
			}
			processLine(r, line);
		}
		private void processMemberAction(StreamReader r)
		{
			string line = r.ReadLine();
			List<string> strs = TextFields.splitOutsideParentheses(line);
			int count = strs.Count;
			bool more = count > 3;
			// Rows are grouped by the case ID in field 0. A group is stored under its case when
			// the case changes, the field count changes or the file ends; groups are stored even
			// when empty because nothing was imported.
			while (more)
			{
				List<MemberActionResult> caseActions = new List<MemberActionResult>();
				bool sameCase = true;
				while (sameCase)
				{
					int lc = int.Parse(strs[0]);
					int members = int.Parse(strs[1]);
					// A stored member reads its start row and the following end row into one
					// result with two stations, with field 2 parsed as the station. A row with
					// member 0, or any row when actions are not imported, consumes only that one
					// line.
					if (mImportOptions.mMemberActions && members > 0)
					{
						MemberAction action = new MemberAction(int.Parse(strs[2]), double.Parse(strs[3], ggBasic.niDOT), double.Parse(strs[4], ggBasic.niDOT), double.Parse(strs[5], ggBasic.niDOT), double.Parse(strs[6], ggBasic.niDOT), double.Parse(strs[7], ggBasic.niDOT), double.Parse(strs[8], ggBasic.niDOT));
						line = r.ReadLine();
						if (line == null)
							return;
						strs = TextFields.splitOutsideParentheses(line);
						MemberAction action2 = new MemberAction(int.Parse(strs[2]), double.Parse(strs[3], ggBasic.niDOT), double.Parse(strs[4], ggBasic.niDOT), double.Parse(strs[5], ggBasic.niDOT), double.Parse(strs[6], ggBasic.niDOT), double.Parse(strs[7], ggBasic.niDOT), double.Parse(strs[8], ggBasic.niDOT));
						// The member number becomes the result ID, and processMemberDivision
						// matches on that ID later.
						caseActions.Add(new MemberActionResult(lc, members, new List<MemberAction>()
						{
							action,
							action2
						}));
					}
					line = r.ReadLine();
					if (line == null)
					{
						MemberActionsByCase.Add(lc, caseActions);
						return;
					}
					strs = TextFields.splitOutsideParentheses(line);
					// A changed field count stores the current group and leaves both loops, and
					// the line goes on to processLine.
					if (strs.Count != count)
					{
						MemberActionsByCase.Add(lc, caseActions);
						more = false;
						break;
					}
					// A new case ID closes the group, and the outer loop starts a fresh list with
					// this row already split.
					if (lc != int.Parse(strs[0]))
					{
						MemberActionsByCase.Add(lc, caseActions);
						sameCase = false;
					}
				}
			}
			processLine(r, line);
		}
		private void processMemberDivision(StreamReader r)
		{
			// Rows carry case, member, a subdivision index, then a station and six action values.
			// They are collected per member until the index falls back.
			string line = r.ReadLine();
			List<string> strs = TextFields.splitOutsideParentheses(line);
			int count = strs.Count;
			bool more = count > 3;
			// With no stored member actions there is nothing to extend, so a message is printed
			// and the section's rows fall through processLine unmatched.
			if (MemberActionsByCase.Count == 0)
			{
				ggBasic.printMessage(StringTable.GetString(23313));
				more = false;
			}
			while (more)
			{
				int lc = int.Parse(strs[0]);
				// A case ID of 0 ends the section, and that row goes to processLine.
				if (lc == 0)
					break;
				List<MemberAction> accent = new List<MemberAction>();
				bool sameMember = true;
				while (sameMember)
				{
					int member = int.Parse(strs[1]);
					int startposition = int.Parse(strs[2]);
					if (mImportOptions.mMemberActions && member > 0)
					{
						MemberAction item = new MemberAction(double.Parse(strs[3], ggBasic.niDOT), double.Parse(strs[4], ggBasic.niDOT), double.Parse(strs[5], ggBasic.niDOT), double.Parse(strs[6], ggBasic.niDOT), double.Parse(strs[7], ggBasic.niDOT), double.Parse(strs[8], ggBasic.niDOT), double.Parse(strs[9], ggBasic.niDOT));
						accent.Add(item);
					}
					line = r.ReadLine();
					if (line == null)
						return;
					strs = TextFields.splitOutsideParentheses(line);
					if (strs.Count != count)
					{
						more = false;
						break;
					}
					// An equal or rising index keeps the same member; a fall, such as 3 followed
					// by 0, closes this member.
					if (startposition <= int.Parse(strs[2]))
						continue;
					// The first and last subdivisions repeat the end stations already stored, so
					// they are removed and the rest are inserted between those two. For example,
					// stations [0, 1, 2, 3] become start, 1, 2, end. Rows that add nothing (member
					// numbers below 1, or member actions not imported) leave nothing to insert.
					if (accent.Count > 1)
					{
						accent.RemoveAt(0);
						accent.RemoveAt(accent.Count - 1);
						// The case and member must already have been stored by
						// processMemberAction. Inserting at index 1 places the new stations
						// between the stored start and end.
						MemberActionsByCase[lc].Where(x => x.mID == member).FirstOrDefault().MemberActions.InsertRange(1, accent);
					}
					sameMember = false;
				}
			}
			processLine(r, line);
		}
		/// <summary>
		/// Hands the line after the title header to processLine, which drops it when it matches no
		/// header.
		/// </summary>
		private void processResultTitle(StreamReader r)
		{
			string line = r.ReadLine();
			processLine(r, line);
		}
		private void processBucklingFactorHeader(StreamReader r)
		{
			string line = r.ReadLine();
			List<string> strs = TextFields.splitOutsideParentheses(line);
			int num = strs.Count;
			if (num > 3)
			{
				do
				{
					if (mImportOptions.mBucklingLoadFactors)
					{
						// TryParse overwrites these initial values: when parsing fails, the out
						// value becomes default(AXIS), not X or Z.
						AXIS trans = AXIS.X;
						AXIS rot = AXIS.Z;
						Enum.TryParse<AXIS>(strs[7], out trans);
						Enum.TryParse<AXIS>(strs[9], out rot);
						// Field 2 is not used. Fields 3-6 are load factor, tolerance, iterations
						// and peak translation node, field 7 its axis, and fields 8 and 9 the peak
						// rotation node and axis.
						SGBucklingFactorResult item = new SGBucklingFactorResult(int.Parse(strs[0]), int.Parse(strs[1]), double.Parse(strs[3], ggBasic.niDOT), double.Parse(strs[4], ggBasic.niDOT), int.Parse(strs[5]), int.Parse(strs[6]), trans, int.Parse(strs[8]), rot);
						BucklingFactors.Add(item);
					}
					line = r.ReadLine();
					if (line == null)
						return;
					strs = TextFields.splitOutsideParentheses(line);
				}
				while (strs.Count == num);
			}
			processLine(r, line);
		}
		private void processDynamicFrequencies(StreamReader r)
		{
			string line = r.ReadLine();
			List<string> strs = TextFields.splitOutsideParentheses(line);
			int num = strs.Count;
			if (num > 3)
			{
				do
				{
					if (mImportOptions.mDynamicFrequencies)
					{
						// Field 2 is skipped. Fields 3-5 give frequency, modal mass and
						// participation, field 6 the iteration count, and fields 7-9 the direction
						// vector.
						DynamicFrequencyResult item = new DynamicFrequencyResult(int.Parse(strs[0]), int.Parse(strs[1]), double.Parse(strs[3], ggBasic.niDOT), double.Parse(strs[4], ggBasic.niDOT), double.Parse(strs[5], ggBasic.niDOT), int.Parse(strs[6]), new Rhino.Geometry.Vector3d(double.Parse(strs[7], ggBasic.niDOT), double.Parse(strs[8], ggBasic.niDOT), double.Parse(strs[9], ggBasic.niDOT)));
						DynamicFrequencies.Add(item);
					}
					line = r.ReadLine();
					if (line == null)
						return;
					strs = TextFields.splitOutsideParentheses(line);
				}
				while (strs.Count == num);
			}
			processLine(r, line);
		}
		private void processDynamicModes(StreamReader r)
		{
			string line = r.ReadLine();
			List<string> strs = TextFields.splitOutsideParentheses(line);
			int num = strs.Count;
			if (num > 3)
			{
				do
				{
					if (mImportOptions.mDynamicModeShapes)
					{
						// Field 2 is the result ID and field 0 the case, so the argument order
						// differs from the file order. Fields 3-5 build the translation and fields
						// 6-8 the rotation.
						DynamicModeShapeResult item = new DynamicModeShapeResult(int.Parse(strs[2]), int.Parse(strs[0]), int.Parse(strs[1]), new Rhino.Geometry.Vector3d(double.Parse(strs[3], ggBasic.niDOT), double.Parse(strs[4], ggBasic.niDOT), double.Parse(strs[5], ggBasic.niDOT)), new Rhino.Geometry.Vector3d(double.Parse(strs[6], ggBasic.niDOT), double.Parse(strs[7], ggBasic.niDOT), double.Parse(strs[8], ggBasic.niDOT)));
						DynamicModeShapes.Add(item);
					}
					line = r.ReadLine();
					if (line == null)
						return;
					strs = TextFields.splitOutsideParentheses(line);
				}
				while (strs.Count == num);
			}
			processLine(r, line);
		}
		private void processSteelNodeDesign(StreamReader r)
		{
			string line = r.ReadLine();
			List<string> strs = TextFields.splitOutsideParentheses(line);
			int count = strs.Count;
			if (count > 3)
			{
				do
				{
					if (mImportOptions.mSteelMemberDesign)
					{
						// A row counts as passing when field 1 differs from one marker text, and
						// it carries a warning flag only when field 1 equals a second marker.
						// Field 0 is the design group ID and field 7 the governing case ID.
						bool warning = strs[1] != StringTable.GetString(22663);
						bool ws = strs[1] == StringTable.GetString(22661) ? true : false;
						// Fields 2-6 give section, grade, total length, segment length and
						// critical mode, and field 8 the ratio.
						SteelMemberDesigns.Add(new SteelMemberDesignResult(int.Parse(strs[0]), int.Parse(strs[7]), warning, strs[2], int.Parse(strs[3]), double.Parse(strs[4], ggBasic.niDOT), double.Parse(strs[5], ggBasic.niDOT), strs[6], double.Parse(strs[8], ggBasic.niDOT), ws));
					}
					line = r.ReadLine();
					if (line == null)
						return;
					strs = TextFields.splitOutsideParentheses(line);
				}
				while (strs.Count == count);
			}
			processLine(r, line);
		}
		public override string ToString()
		{
			// The file path is appended after a string-table label.
			return StringTable.GetString(22769) + FilePath;
		}
		#endregion
	}
}
