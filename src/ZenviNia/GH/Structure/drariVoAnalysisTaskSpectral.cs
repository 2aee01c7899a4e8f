/*
 * Turns an existing dynamic frequency task into a SpaceGass spectral analysis task. SolveInstance
 * expects a GH_SolverTask on input 0 whose Value is an SGAnalysisTaskDynamicFrequency, and reports
 * an error otherwise. When the check passes, it builds SGAnalysisTaskSpectralAnalysis from that
 * task and a filter made from the optional case list. The result is wrapped as a GH_SolverTask on
 * the output.
 */
using System;
using System.Collections.Generic;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure.SpaceGass;
using static ZenviNia.Structure.SpaceGass.SGAnalysisTaskSpectralAnalysis;

namespace ZenviNia.GH.Structure
{
    public class drariVoAnalysisTaskSpectral : GH_Component
    {
        public drariVoAnalysisTaskSpectral()
          : base(valroLix.mPref + "AnalysisTaskSpectral", "ggSAT", "Space Gass Spectral Analysis Task and Options. To be used when performing Spectral Analysis.",
                valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Dynamic Task", "T", "Dynamic Task to Complete Prior to Spectral Analysis", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Cases and Combos", "C", "Load Case List. All Load Cases by default. XXX Placeholder Input For future Version of SG", GH_ParamAccess.list);
            pManager.AddGenericParameter("Spectral Code", "S", "XXX Placeholder Input For future Version of SG", GH_ParamAccess.item);
            pManager.AddNumberParameter("User Scaling Factor", "F", "XXX Placeholder Input For future Version of SG", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Result Sign", "R", "XXX Placeholder Input For future Version of SG", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Mode Combo Method", "C", "XXX Placeholder Input For future Version of SG", GH_ParamAccess.item);
            // Every input after the dynamic task may be left unconnected.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Task", "O", "Space Gass Modal Analysis Opttions", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Starts as an empty wrapper. If GetData fails it stays that way, and its Value then
            // goes to the type check below.
            GH_SolverTask ghT = new GH_SolverTask();
            DA.GetData(0, ref ghT);
            // The pattern is false for null or for any object that is not an
            // SGAnalysisTaskDynamicFrequency. In that case only the error is raised and the output
            // is left unset.
            if (!(ghT.Value is SGAnalysisTaskDynamicFrequency task))
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Provide Dynamic Frequency Task");
            else
            {
                // Stays null when input 1 has no data, and in that case null is what SGTaskFilter
                // receives.
                List<int> iCases = null;
                List<IGH_ComboCandidate> cases = new List<IGH_ComboCandidate>();
                // Each candidate contributes its ID in input order. For example, cases with IDs 2
                // and 4 give [2, 4].
                if (DA.GetDataList(1, cases))
                    iCases = cases.ConvertAll(x => x.ID);
                // Built from the matched frequency task and a new filter made from input 1.
                SGAnalysisTask parent = new SGAnalysisTaskSpectralAnalysis(task, new SGTaskFilter(iCases));
                DA.SetData(0, new GH_SolverTask(parent));
            }
        }


        /// <summary>
        /// Saved definitions find this component by this GUID, so it has to stay the same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{B97FD102-A793-4AF6-B78C-3ECBCEDDDF69}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
