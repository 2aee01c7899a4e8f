/*
 * Declares the task, output-selection, analysis case, load direction and load aggregate types of
 * the structural model. A task owns a task number, a Result that selects which output quantities
 * are requested, and a list of analysis cases. Analysis cases and load aggregates add their fields
 * on top of the StructObj id and name. GetSolutionName builds a display name from a solution kind.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure
{
	namespace StructLoads
	{
		public class StructTask : StructObj
		{
			internal int TaskNumber;

			/// <summary>
			/// Each task starts with its own Result, holding the default output selection set by
			/// Result's parameterless constructor.
			/// </summary>
			public Result mResult = new Result();
			internal List<StructAnalysisCase> AnalysisCases = new List<StructAnalysisCase>();

			public StructTask()
			{ }
			internal StructTask(int id, string name, int id2) : base(id, name)
			{
				TaskNumber = id2;
			}

			internal static StructTask Parse(string str)
			{
				return ParseTask(getFields(str));
			}

			internal static StructTask ParseTask(List<string> a)
			{
				return null;
			}

			internal string GetSolutionName(SOLUTION a)
			{
				// Four solution kinds get a fixed suffix after the common prefix. Any other kind
				// appends its enum name, so every kind still yields a name.
				string rst = StringTable.GetString(8648);
				switch (a)
				{
					case SOLUTION.STATIC_PD:
						rst += StringTable.GetString(8457);
						break;
					case SOLUTION.STATIC_NL_PD:
						rst += StringTable.GetString(8507);
						break;
					case SOLUTION.MODAL_PD:
						rst += StringTable.GetString(8474);
						break;
					case SOLUTION.RITZ_PD:
						rst += StringTable.GetString(8488);
						break;
					default:
						rst += a.ToString();
						break;
				}
				return rst;
			}
		}

		public class Result
		{
			internal bool Displacements;
			internal bool Velocities;
			internal bool Accelerations;
			internal bool Reactions;
			internal bool Constraints;
			internal bool Mass;
			internal bool ElementDisplacements;
			internal bool ForcesAndMoments;
			internal bool NDforcesNQAndMoments;
			internal bool S2DStresses;
			internal bool Q2DStressesGlobal;
			internal bool B3DStresses;
			internal bool H3DStressesGlobal;
			internal bool UStrainEnergy;

			/// <summary>
			/// By default these are on: displacements, reactions, constraints, element
			/// displacements, forces and moments, the ND forces, S2D and Q2D stresses, and strain
			/// energy. Velocities, accelerations, mass and B3D and H3D stresses are off.
			/// </summary>
			public Result()
			{
				Displacements = true;
				Velocities = false;
				Accelerations = false;
				Reactions = true;
				Constraints = true;
				Mass = false;
				ElementDisplacements = true;
				ForcesAndMoments = true;
				NDforcesNQAndMoments = true;
				S2DStresses = true;
				Q2DStressesGlobal = true;
				B3DStresses = false;
				H3DStressesGlobal = false;
				UStrainEnergy = true;
			}
			public Result(bool displacements, bool Velocities, bool Accelerations, bool Reactions, bool Constraints, bool Mass, bool ElementDisplacements, bool ForcesAndMoments, bool NDforcesNQAndMoments, bool S2DStresses,
				bool Q2DStressesGlobal, bool B3DStresses, bool H3DStressesGlobal, bool UStrainEnergy)
			{
				Displacements = displacements;
				this.Velocities = Velocities;
				this.Accelerations = Accelerations;
				this.Reactions = Reactions;
				this.Constraints = Constraints;
				this.Mass = Mass;
				this.ElementDisplacements = ElementDisplacements;
				this.ForcesAndMoments = ForcesAndMoments;
				this.NDforcesNQAndMoments = NDforcesNQAndMoments;
				this.S2DStresses = S2DStresses;
				this.Q2DStressesGlobal = Q2DStressesGlobal;
				this.B3DStresses = B3DStresses;
				this.H3DStressesGlobal = H3DStressesGlobal;
				this.UStrainEnergy = UStrainEnergy;
			}

			public override string ToString()
			{
				// Each enabled flag adds its own string in a fixed order, with no separator
				// inserted here, so turning every flag off gives an empty string.
				return (Displacements ? StringTable.GetString(8562) : "") + (Velocities ? StringTable.GetString(8513) : "") + (Accelerations ? StringTable.GetString(8519) : "") + (Reactions ? StringTable.GetString(8517) : "") + (Constraints ? StringTable.GetString(8523) : "") + (Mass ? StringTable.GetString(8521) : "")
					+ (ElementDisplacements ? StringTable.GetString(11942) : "") + (ForcesAndMoments ? StringTable.GetString(11940) : "") + (NDforcesNQAndMoments ? StringTable.GetString(11946) : "")
					+ (S2DStresses ? StringTable.GetString(11944) : "") + (Q2DStressesGlobal ? StringTable.GetString(11950) : "") + (B3DStresses ? StringTable.GetString(11948) : "")
					+ (H3DStressesGlobal ? StringTable.GetString(11954) : "") + (UStrainEnergy ? StringTable.GetString(11952) : "");
			}
		}

		public class StructAnalysisCase : StructLoadAggregate
		{
			internal string Description = "";
			internal int TaskId;

			public StructAnalysisCase()
			{ }

			public StructAnalysisCase(StructAnalysisCase c) : base(c)
			{
				Description = c.Description;
				TaskId = c.TaskId;
			}

			public StructAnalysisCase(int id, string name, int taskID, string desc) : base(id, name)
			{
				TaskId = taskID;
				Description = desc;
			}
		}

		/// <summary>
		/// Pairs the axis system a load is defined in with the direction it acts along.
		/// </summary>
		public struct StructLoadDirection
		{
			public AxisReference mDefinedBy;
			public DIRECTION mDir;

			public StructLoadDirection(AxisReference reference, DIRECTION axis)
			{
				mDefinedBy = reference;
				mDir = axis;
			}
		}

		/// <summary>
		/// Adds nothing to StructObj except constructors, which forward copy and id-and-name
		/// construction to it.
		/// </summary>
		public class StructLoadAggregate : StructObj
		{
			public StructLoadAggregate()
			{ }
			public StructLoadAggregate(StructLoadAggregate a) : base(a)
			{ }
			public StructLoadAggregate(int id, string name) : base(id, name)
			{ }
		}
	}
}
