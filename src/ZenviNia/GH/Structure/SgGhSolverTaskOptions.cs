/*
 * Grasshopper components that each read their input parameters, build one SpaceGass options or
 * analysis-task object and emit it wrapped in a GH_ type on a single output. They chain together:
 * the result-options output is the generic input taken as GH_ResultOptions by the solve-export
 * component, and the solver-options output is the input taken as GH_SolverOptions by the static
 * linear task component. Connected load cases and combos become integer IDs through
 * IGH_ComboCandidate.ID, which then seed an SGTaskFilter. A hidden variant of the result-options
 * component reads a shorter input list with shifted indices.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Class holding Component to create SG Solve Export Options
	/// </summary>
	public class drariVoSolveExportOptions : GH_Component
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public drariVoSolveExportOptions()
		   : base(/*Name*/valroLix.mPref + "SolveExportOptions",
			  /*Nickname*/"ggSEO",
			  /*Description*/"Additional Options which allow the automatic export of Data from SpaceGass during the solve procedure.",
			  /*Category*/valroLix.mGHCat, /*Subcategory*/valroLix.mGHSubCat + "Solver")
		{ }

		/// <summary>
		/// Quarternary exposure puts the component in the fourth group of its subcategory panel.
		/// </summary>
		public override GH_Exposure Exposure
		{ get { return GH_Exposure.quarternary; } }

		/// <summary>
		/// Register input parameters
		/// </summary>
		protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
		{
			// The default of true means the log is captured unless the input is explicitly set
			// false, so this input needs no Optional flag.
			pManager.AddBooleanParameter("Capture SG Log", "L", "Wehther to Capture the SpaceGass Log", GH_ParamAccess.item, true);
			pManager.AddTextParameter("Excel Export Path", "E", "Optional path to folder to export the model to an excel file with Results", GH_ParamAccess.item);
			pManager.AddTextParameter("Txt Export Path", "T", "Optional path to save .txt report file to", GH_ParamAccess.item);
			pManager.AddGenericParameter("Result Options", "O", "SG Result Options. Use this to reduce the result output to specific result types or elements.", GH_ParamAccess.item);
			// The chained assignment marks inputs 1, 2 and 3 optional in one statement, so the
			// component still solves with only the log flag.
			pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
		}

		/// <summary>
		/// Register output parameters
		/// </summary>
		protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
		{ pManager.AddGenericParameter("Export Options", "O", "Space Gass Additional Solve Export Options", GH_ParamAccess.item); }

		/// <summary>
		/// Solve
		/// </summary>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// When an export path input is not connected its variable stays an empty string and
			// goes to SGSolveExportOptions unchanged.
			string path = "", path2 = "";
			bool log = true;
			// A fresh wrapper is used so that op is never null; when input 3 is absent, op.Value
			// is whatever the parameterless GH_ResultOptions holds.
			GH_ResultOptions op = new GH_ResultOptions();

			// The return value is ignored, so log keeps true if no data arrives.
			DA.GetData<bool>(0, ref log);
			// Only a supplied path is processed: filePathWithGhDefault receives the path, the
			// owning document from OnPingDocument, the expected extension and a flag, and its
			// result replaces the input.
			if (DA.GetData(1, ref path))
				path = valroLixBasic.filePathWithGhDefault(path, OnPingDocument(), ".xlsx", true);
			// Same treatment as the Excel path, with the .txt extension.
			if (DA.GetData(2, ref path2))
				path2 = valroLixBasic.filePathWithGhDefault(path2, OnPingDocument(), ".txt", true);
			DA.GetData(3, ref op);

			// The constructor takes the Excel path, the text path, the result options and the log
			// flag in that order, which differs from the input order.
			SGSolveExportOptions sgso = new SGSolveExportOptions(path, path2, op.Value, log);
			DA.SetData(0, new GH_SolveExportOptions(sgso));
		}
		/// <summary>
		/// Grasshopper identifies a component in saved definitions by this GUID, so changing it
		/// stops existing files from finding the component.
		/// </summary>
		public override Guid ComponentGuid
		{ get { return new Guid("{EF821564-5735-4ED6-A47C-373C26B0761D}"); } }

		/// <summary>
		/// Every component here shares the same props icon resource.
		/// </summary>
		protected override System.Drawing.Bitmap Icon
		{ get { return (System.Drawing.Bitmap)(Properties.Resources.props); } }
	}
	/// <summary>
	/// Class holding Component to create SG Result Options
	/// </summary>
	public class drariVoAnalysisResultOptions : GH_Component
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public drariVoAnalysisResultOptions()
		   : base(/*Name*/valroLix.mPref + "AnalysisResultOptions",
			  /*Nickname*/"ggARO",
			  /*Description*/"Result Output Options avaliable for Results Extraction in SpaceGass",
			  /*Category*/valroLix.mGHCat, /*Subcategory*/valroLix.mGHSubCat + "Solver")
		{ }

		/// <summary>
		/// Expression-bodied form of the same quarternary exposure used by the export options
		/// component.
		/// </summary>
		public override GH_Exposure Exposure => GH_Exposure.quarternary;
		/// <summary>
		/// Register input parameters
		/// </summary>
		protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
		{
			// List access lets several case or combo objects arrive together; each is later
			// reduced to its ID.
			pManager.AddGenericParameter("Load Cases and Combos", "C", "Load Case List. All Load Cases by default", GH_ParamAccess.list);
			pManager.AddGenericParameter("Filter", "F", "Provide a List filter to apply to The Results Ouput.", GH_ParamAccess.item);

			// Every flag below has a default, so only the first two inputs are marked optional;
			// Plate Stresses, Harmonic Response and Transient Response default to false, the rest
			// to true.
			pManager.AddBooleanParameter("Node Displacements", "ND", "Include Node Actions", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Member Actions", "MA", "Include Member Actions", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Member Int Actions", "IA", "Include Member Intermediate Actions", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Member Int Dispts", "ID", "Include Member Intermediate Displacements", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Plate Actions", "PA", "Include Plate Actions", GH_ParamAccess.item, true);
			// This "Node Restraints" input is written into mNodeReactions in SolveInstance.
			pManager.AddBooleanParameter("Node Restraints", "NR", "Include Node Restraints", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Plate Stresses", "PS", "Include Plate Stresses", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Buckling Load Factors", "BF", "Include Buckling Load Factors", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Buckling effective lengths", "BL", "Include Buckling effective lengths", GH_ParamAccess.item, true);

			pManager.AddBooleanParameter("Dynamic frequencies", "DF", "Include Dynamic frequencies", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Dynamic Mode Shapes", "DM", "Include Dynamic Mode Shapes", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Harmonic Response", "HR", "Include Harmonic Response", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Transient Response", "TR", "Include Transient Response", GH_ParamAccess.item, false);

			pManager.AddBooleanParameter("Steel Design", "SD", "Include Steel Design", GH_ParamAccess.item, true);

			pManager[0].Optional = pManager[1].Optional = true;
		}

		/// <summary>
		/// Register output parameters
		/// </summary>
		protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
		{ pManager.AddGenericParameter("Result Options", "M", "Property Section Modifier", GH_ParamAccess.item); }

		/// <summary>
		/// Solve
		/// </summary>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// cts starts as an empty list rather than null, so with no cases connected
			// SGTaskFilter receives an empty list.
			List<int> cts = new List<int>();
			List<IGH_ComboCandidate> cases = new List<IGH_ComboCandidate>();
			// ConvertAll keeps input order and duplicates, so connecting the same case twice gives
			// its ID twice.
			if (DA.GetDataList(0, cases))
				cts = cases.ConvertAll((x) => x.ID);
			SGTaskFilter filt = new SGTaskFilter(cts);
			GH_SGFilter f = null;
			// The list filter ID is stored only when a filter is connected; otherwise mFilter
			// keeps what the SGTaskFilter constructor set.
			if (DA.GetData(1, ref f))
				filt.mFilter = f.Value.ID;
			// GetData writes through ref straight into the SGResultsOptions fields, which works
			// because they are fields, not properties; a field is left at its constructor value if
			// an input yields nothing.
			SGResultsOptions sro = new SGResultsOptions(filt);
			// Input indices 2 to 15 map to the flags in registration order, so inserting an input
			// requires shifting every index after it.
			DA.GetData(2, ref sro.mNodeDisplacements); DA.GetData(3, ref sro.mMemberActions);
			DA.GetData(4, ref sro.mMemberIntActions); DA.GetData(5, ref sro.mMemberIntDisplacements);
			DA.GetData(6, ref sro.mPlateActions); DA.GetData(7, ref sro.mNodeReactions);
			DA.GetData(8, ref sro.mPlateStresses); DA.GetData(9, ref sro.mBucklingLoadFactors); DA.GetData(10, ref sro.mBucklingEffectiveLengths);
			DA.GetData(11, ref sro.mDynamicFrequencies); DA.GetData(12, ref sro.mDynamicModeShapes);
			DA.GetData(13, ref sro.mHarmonicResponse); DA.GetData(14, ref sro.mTransientResponse);
			DA.GetData(15, ref sro.mSteelMemberDesign);

			// The options are wrapped so they can travel as a generic parameter into the
			// solve-export component's input 3.
			DA.SetData(0, new GH_ResultOptions(sro));
		}

		/// <summary>
		/// Distinct from the hidden variant's GUID even though both share the same name and
		/// nickname.
		/// </summary>
		public override Guid ComponentGuid
		{ get { return new Guid("{A8525FD5-09F4-4388-9E50-6B94E4AF9911}"); } }

		protected override System.Drawing.Bitmap Icon
		{ get { return (System.Drawing.Bitmap)(Properties.Resources.props); } }
	}
	/// <summary>
	/// Class holding Component to create SG Result Options
	/// </summary>
	public class drariVoAnalysisResultOptionsSS_OBSOLETE : GH_Component
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public drariVoAnalysisResultOptionsSS_OBSOLETE()
		   : base(/*Name*/valroLix.mPref + "AnalysisResultOptions",
			  /*Nickname*/"ggARO",
			  /*Description*/"Result Output Options avaliable for Results Extraction in SpaceGass",
			  /*Category*/valroLix.mGHCat, /*Subcategory*/valroLix.mGHSubCat + "Solver")
		{ }

		/// <summary>
		/// Hidden exposure keeps the component off the toolbar, while definitions that already
		/// contain it still load it by its GUID.
		/// </summary>
		public override GH_Exposure Exposure
		{ get { return GH_Exposure.hidden; } }

		/// <summary>
		/// Register input parameters
		/// </summary>
		protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
		{
			// Here index 0 is the list filter; this variant has no load case input.
			pManager.AddGenericParameter("List", "F", "Provide a List filter to apply to The Results Ouput. XXX Only Implemented for Result Export.", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Node Displacements", "ND", "Include Node Actions", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Member Actions", "MA", "Include Member Actions", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Plate Actions", "PA", "Include Plate Actions", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Node Restraints", "NR", "Include Node Restraints", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Plate Stresses", "PS", "Include Plate Stresses", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Buckling Load Factors", "BF", "Include Buckling Load Factors", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Buckling effective lengths", "BL", "Include Buckling effective lengths", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Dynamic frequencies", "DF", "Include Dynamic frequencies", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Dynamic Mode Shapes", "DM", "Include Dynamic Mode Shapes", GH_ParamAccess.item, true);
			pManager.AddBooleanParameter("Harmonic Response", "HR", "Include Harmonic Response", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Transient Response", "TR", "Include Transient Response", GH_ParamAccess.item, false);

			pManager.AddBooleanParameter("Steel Design", "SD", "Include Steel Design", GH_ParamAccess.item, true);

			// Only the filter is optional; every boolean carries its own default.
			pManager[0].Optional = true;
		}

		/// <summary>
		/// Register output parameters
		/// </summary>
		protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
		{ pManager.AddGenericParameter("Result Options", "M", "Property Section Modifier", GH_ParamAccess.item); }

		/// <summary>
		/// Solve
		/// </summary>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_SGFilter f = null;
			// The parameterless SGTaskFilter is used because this variant has no case IDs to pass.
			SGTaskFilter filt = new SGTaskFilter();
			if (DA.GetData(0, ref f))
				filt.mFilter = f.Value.ID;
			SGResultsOptions sro = new SGResultsOptions(filt);
			// The indices here are one lower than in drariVoAnalysisResultOptions, and the
			// intermediate-action and intermediate-displacement flags are absent. Those fields
			// keep the values set by SGResultsOptions.
			DA.GetData(1, ref sro.mNodeDisplacements); DA.GetData(2, ref sro.mMemberActions);
			// Input 4, labelled Node Restraints, fills mNodeReactions, matching index 7 in the
			// other result-options component.
			DA.GetData(3, ref sro.mPlateActions); DA.GetData(4, ref sro.mNodeReactions);
			DA.GetData(5, ref sro.mPlateStresses); DA.GetData(6, ref sro.mBucklingLoadFactors); DA.GetData(7, ref sro.mBucklingEffectiveLengths);
			DA.GetData(8, ref sro.mDynamicFrequencies); DA.GetData(9, ref sro.mDynamicModeShapes);
			DA.GetData(10, ref sro.mHarmonicResponse); DA.GetData(11, ref sro.mTransientResponse);
			DA.GetData(12, ref sro.mSteelMemberDesign);

			// Output type matches drariVoAnalysisResultOptions, so either component can feed the
			// solve-export input.
			DA.SetData(0, new GH_ResultOptions(sro));
		}

		/// <summary>
		/// A separate GUID lets this component coexist with drariVoAnalysisResultOptions despite
		/// the identical name and nickname.
		/// </summary>
		public override Guid ComponentGuid
		{ get { return new Guid("{27C9D03B-2744-4D38-A09A-8061E2A9169D}"); } }

		protected override System.Drawing.Bitmap Icon
		{ get { return (System.Drawing.Bitmap)(Properties.Resources.props); } }
	}
	/// <summary>
	/// Class holding Component to create SG Analysis Solver Options
	/// </summary>
	public class drariVoAnalysisSolverOptions : GH_Component
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public drariVoAnalysisSolverOptions()
		   : base(/*Name*/valroLix.mPref + "SolverOptions",
			  /*Nickname*/"ggSolverOptions",
			  /*Description*/"Space Gass Solver/Analysis Options",
			  /*Category*/valroLix.mGHCat, /*Subcategory*/valroLix.mGHSubCat + "Solver")
		{ }

		/// <summary>
		/// Secondary exposure places the component in the second group of the Solver panel.
		/// </summary>
		public override GH_Exposure Exposure
		{ get { return GH_Exposure.secondary; } }
		/// <summary>
		/// Register input parameters
		/// </summary>
		protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
		{
			// The enum names serve twice: summarizeEnum appends them to the description, and
			// setIntParameterWithEnum configures the integer parameter with them.
			string[] n = System.Enum.GetNames(typeof(SGSolverOptions.SGSOLVERTYPE));
			pManager.AddIntegerParameter("Solver Type", "S", "SpaceGass Solver Type" + valroLixBasic.summarizeEnum(n), GH_ParamAccess.item, 0);
			valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, n);
			n = System.Enum.GetNames(typeof(SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD));
			// Default 1 here matches the initial value of ii in SolveInstance.
			pManager.AddIntegerParameter("Optimization Method", "S", "Solver Optimization Mehtod" + valroLixBasic.summarizeEnum(n), GH_ParamAccess.item, 1);
			valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, n);
			n = System.Enum.GetNames(typeof(SGSolverOptions.SGPLATESOLVE));
			pManager.AddIntegerParameter("PlateShell Method", "P", "Plate Shell Mehtod" + valroLixBasic.summarizeEnum(n), GH_ParamAccess.item, 0);
			valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, n);

			// The drilling stiffness factor defaults to 1.0 and is read directly into the options
			// field.
			pManager.AddNumberParameter("Plate Drilling Stiff Factor", "P", "Plate Drilling Stiffness Factor", GH_ParamAccess.item, 1.0);
			pManager[0].Optional = true;
		}

		/// <summary>
		/// Register output parameters
		/// </summary>
		protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
		{ pManager.AddGenericParameter("Solver Opts", "O", "Space Gass Typical Solver Options", GH_ParamAccess.item); }

		/// <summary>
		/// Solve
		/// </summary>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			SGSolverOptions st = new SGSolverOptions();
			// These initial values mirror the registered defaults 0, 1 and 0 and are kept if
			// GetData yields nothing.
			int i = 0, ii = 1, iii = 0;
			DA.GetData(0, ref i);
			// The integer is cast with no range check, so for example an input of 7 becomes enum
			// value 7 whether or not the enum defines it.
			st.mSolverType = (SGSolverOptions.SGSOLVERTYPE)i;
			DA.GetData(1, ref ii);
			st.mOptimisationMethod = (SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD)ii;
			DA.GetData(2, ref iii);
			st.mPlateShellMethod = (SGSolverOptions.SGPLATESOLVE)iii;
			// The double is written by ref straight into mPlateDrillingStiffFactor.
			DA.GetData(3, ref st.mPlateDrillingStiffFactor);
			// The wrapped options are what the static linear task component reads as its Solver
			// Options input.
			DA.SetData(0, new GH_SolverOptions(st));
		}

		public override Guid ComponentGuid
		{ get { return new Guid("{B3A4F6C3-5118-42C6-B0C6-E145504CA1FA}"); } }

		protected override System.Drawing.Bitmap Icon
		{ get { return (System.Drawing.Bitmap)(Properties.Resources.props); } }
	}
	/// <summary>
	/// Class holding Component to create SG Static Solve Options
	/// </summary>
	public class drariVoAnalysisTaskStaticLinear : GH_Component
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public drariVoAnalysisTaskStaticLinear()
		   : base(/*Name*/valroLix.mPref + "AnalysisTaskStaticLinear",
			  /*Nickname*/"ggSGAT",
			  /*Description*/"Space Gass Solver/Analysis Task to be used for performing Linear Static Analysis.",
			  /*Category*/valroLix.mGHCat, /*Subcategory*/valroLix.mGHSubCat + "Solver")
		{ }

		/// <summary>
		/// Secondary exposure, same group as the solver options component it consumes.
		/// </summary>
		public override GH_Exposure Exposure
		{ get { return GH_Exposure.secondary; } }
		/// <summary>
		/// Register input parameters
		/// </summary>
		protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
		{
			// List access; when nothing is connected the case ID list stays null in SolveInstance.
			pManager.AddGenericParameter("Load Cases and Combos", "C", "Load Case List. All Load Cases by default", GH_ParamAccess.list);
			string[] n = System.Enum.GetNames(typeof(SGAnalysisTask.SGTENSIONCOMPEFFECTS));
			// Default 0 matches ii, which starts from the integer value of NONE in SolveInstance.
			pManager.AddIntegerParameter("TC Effects", "TC", "Tension/compression-only effects: " + valroLixBasic.summarizeEnum(n), GH_ParamAccess.item, 0);
			valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, n);
			// TC Iterations defaults to 1 and Step Iterations to 30; both defaults are repeated in
			// the initial values of i and v.
			pManager.AddIntegerParameter("TC Iterations", "I", "The number of Iterations for tension/compression effects. Used for Reverse and Gradual Options", GH_ParamAccess.item, 1);
			pManager.AddIntegerParameter("Step Iterations", "I", "Maximum number of iterations per load step in a Non-Linear static analysis", GH_ParamAccess.item, 30);
			pManager.AddGenericParameter("Solver Options", "O", "Solver Type and Optimisation Options", GH_ParamAccess.item);
			// Only the case list and the solver options are optional; the three integers carry
			// defaults.
			pManager[0].Optional = pManager[4].Optional = true;
		}

		/// <summary>
		/// Register output parameters
		/// </summary>
		protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
		{ pManager.AddGenericParameter("Analysis Task", "T", "Space Gass Static Analysis Task", GH_ParamAccess.item); }

		/// <summary>
		/// Solve
		/// </summary>
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// t starts as NONE and ii is initialised from it, so the enum is replaced only by what
			// input 1 supplies.
			SGAnalysisTask.SGTENSIONCOMPEFFECTS t = SGAnalysisTask.SGTENSIONCOMPEFFECTS.NONE;
			int i = 1, ii = (int)t, v = 30;
			// Unlike the result-options component, cts starts null, so SGTaskFilter receives null
			// rather than an empty list when no cases are connected.
			List<int> cts = null;
			List<IGH_ComboCandidate> cases = new List<IGH_ComboCandidate>();
			if (DA.GetDataList(0, cases))
				cts = cases.ConvertAll((x) => x.ID);
			// A fresh wrapper keeps op non-null; with input 4 absent, op.Value is whatever the
			// parameterless GH_SolverOptions holds.
			GH_SolverOptions op = new GH_SolverOptions();
			DA.GetData(1, ref ii);
			t = (SGAnalysisTask.SGTENSIONCOMPEFFECTS)ii;
			DA.GetData(2, ref i);
			DA.GetData(3, ref v);
			DA.GetData(4, ref op);
			// Argument order is filter, tension/compression effects, TC iterations from input 2,
			// step iterations from input 3, then solver options; swapping i and v would silently
			// exchange the two counts.
			SGAnalysisTask sgat = new SGAnalysisTaskStaticLinear(new SGTaskFilter(cts), t, i, v, op.Value);
			// The concrete task is stored as its SGAnalysisTask base type before being wrapped for
			// output.
			DA.SetData(0, new GH_SolverTask(sgat));
		}

		/// <summary>
		/// Saved definitions locate this component by this GUID.
		/// </summary>
		public override Guid ComponentGuid
		{ get { return new Guid("{5DE34468-AAAF-4D7F-BA36-00544C1CED5D}"); } }

		/// <summary>
		/// Shares the props icon used by every component here.
		/// </summary>
		protected override System.Drawing.Bitmap Icon
		{ get { return (System.Drawing.Bitmap)(Properties.Resources.props); } }
	}
}
