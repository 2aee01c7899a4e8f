/*
 * Assembles the command script that drives the solver application and writes it to disk. Callers
 * first fix file paths (setTempSolverPaths), export choices (setExportOptions), required analyses
 * (setAnalysisTypeReqs, setAnalysisTasks) and design tasks. These calls set Has* flags and keep
 * the task objects. writeScript then renders everything in a fixed order for the version picked
 * from the executable path: header, log capture, window settings, template, model import, analysis
 * and design tasks, result exports, save and closing lines. writeScriptContents only reads that
 * state, so every setter must run before writeScript.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZenviNia.Structure.SpaceGass
{
    public class SGScriptBuilder
    {
        /// <summary>
        /// Chosen by SetVersion in the constructor. Because the field is public, it can be changed
        /// before writeScript.
        /// </summary>
        public SGVERSION mVersion;
        public bool mCloseAtEnd;
        internal SGWINDOWSHOWSTATE WindowShowState = SGWINDOWSHOWSTATE.Normal;
        internal bool CaptureLog;
        public bool mQueryExisting;
        public bool mMergeModel;
        public bool mOpenTemplate;
        internal bool WriteResultsFile = true;
        internal bool HasReport;
        internal bool HasExcel;
        internal bool HasSave;
        internal bool HasStaticLinear;
        internal bool HasStaticNonLinear;
        internal bool HasBuckling;
        internal bool HasDynamicFrequency;
        internal bool HasSpectral;
        internal bool HasDesignTasks;
        public string mSGApplicationExePath = "";
        public string mScriptFilePath = "";
        internal bool IncludeHeader = true;
        public string mLogFilePath = "";
        public string mImportTxtFilePath = "";
        public string mTemplateFilePath = "";
        public string mReportFilePath = "";
        public string mExcelFilePath = "";
        public string mSaveFilePath = "";
        internal string ResultsFilePath = "";
        internal string ScratchFilePath = "";
        internal string MovingLoadFilePath = "";
        internal SGMovingLoadGenerationSettings MovingLoadSettings = new SGMovingLoadGenerationSettings();
        internal bool HasMovingLoadPath;
        internal bool ReservedFlag;
        internal SGResultsOptions ResultsOptions = new SGResultsOptions();
        /// <summary>
        /// Stays null until setDesignTasks receives a non-empty list.
        /// </summary>
        internal List<SGSteelDesignTask> DesignTasks;
        internal SGAnalysisTaskStaticLinear StaticLinearTask;
        internal SGAnalysisTaskStaticNonLinear StaticNonLinearTask;
        internal SGAnalysisTaskDynamicFrequency DynamicFrequencyTask;
        internal SGAnalysisTaskBuckling BucklingTask;
        internal SGAnalysisTaskSpectralAnalysis SpectralTask;
        /// <summary>
        /// The version is derived from the executable path at construction time.
        /// </summary>
        public SGScriptBuilder(string exePath)
        {
            mSGApplicationExePath = exePath;
            SetVersion(exePath);
        }
        /// <summary>
        /// Places the import, log, results, script and moving-load files inside directory. The
        /// import file name is a table string followed by StructureAnalysisModel.TitleSuffix. The
        /// save, template, report and Excel paths are not touched.
        /// </summary>
        public void setTempSolverPaths(string directory)
        {
            mImportTxtFilePath = Path.Combine(directory, StringTable.GetString(14549) + StructureAnalysisModel.TitleSuffix);
            mLogFilePath = Path.Combine(directory, Path.Combine(directory, "PostProcess.txt"));
            ResultsFilePath = Path.Combine(directory, Path.Combine(directory, "Analysis.htm"));
            mScriptFilePath = Path.Combine(directory, Path.Combine(directory, "Script.txt"));
            MovingLoadFilePath = Path.Combine(directory, Path.Combine(directory, "ExportedDynamicTimeHistory.txt"));
        }
        /// <summary>
        /// A non-empty path switches an export on, but an empty one never clears a flag that was
        /// already set. HasSave and mOpenTemplate depend on mSaveFilePath and mTemplateFilePath, so
        /// those paths must be set before this call.
        /// </summary>
        public void setExportOptions(SGSolveExportOptions exportOptions)
        {
            CaptureLog = exportOptions.CaptureSGLog;
            if(!string.IsNullOrEmpty(exportOptions.ExportExcelPath))
            {
                HasExcel = true;
                mExcelFilePath = exportOptions.ExportExcelPath;
            }
            if (!string.IsNullOrEmpty(exportOptions.ExportTxtReportPath))
            {
                HasReport = true;
                mReportFilePath = exportOptions.ExportTxtReportPath;
            }
            if (!string.IsNullOrEmpty(mSaveFilePath))
                HasSave = true;
            if (!string.IsNullOrEmpty(mTemplateFilePath))
                mOpenTemplate = true;
            ResultsOptions = exportOptions.ResultOptions;
        }
        /// <summary>
        /// Flags are only ever set to true, never cleared. A utilisation summary extract enables
        /// buckling when any member group asks for a major or minor effective length calculation.
        /// That group scan is skipped once buckling is already on.
        /// </summary>
        public void setAnalysisTypeReqs(List<ZenviNia.Structure.Results.ResultsExtract> resultextracts, List<SGSteelMemberGroup> membergroups)
        {
            foreach (ZenviNia.Structure.Results.ResultsExtract re in resultextracts)
            {
                if (re is ZenviNia.Structure.Results.ResultsExtractModalFreq)
                    HasDynamicFrequency = true;
                if (re is ZenviNia.Structure.Results.ResultsExtractBucklingFactor)
                    HasBuckling = true;
                if (!(re is ZenviNia.Structure.Results.SGResultsExtractUtilisationSummarySet))
                    continue;
                if (HasBuckling)
                    continue;
                foreach (SGSteelMemberGroup smg in membergroups)
                {
                    if (smg.mCalculateLcMajor || smg.mCalculateLcMinor)
                    {
                        HasBuckling = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Same as the overload above, but without member groups, so utilisation summary extracts
        /// have no effect.
        /// </summary>
        public void setAnalysisTypeReqs(List<ZenviNia.Structure.Results.ResultsExtract> resultextracts)
        {
            foreach (ZenviNia.Structure.Results.ResultsExtract re in resultextracts)
            {
                if (re is ZenviNia.Structure.Results.ResultsExtractModalFreq)
                    HasDynamicFrequency = true;
                if (re is ZenviNia.Structure.Results.ResultsExtractBucklingFactor)
                    HasBuckling = true;
            }
        }
        /// <summary>
        /// A null list is ignored. For each task type, a later entry replaces an earlier one. A
        /// spectral task also turns on the frequency case and uses its inner frequency task, so a
        /// standalone frequency task listed after it takes that slot instead.
        /// </summary>
        public void setAnalysisTasks(List<SGAnalysisTask> analysisTasks)
        {
            if (analysisTasks != null)
            {
                foreach (SGAnalysisTask ast in analysisTasks)
                {
                    if (ast is SGAnalysisTaskBuckling sgabt)
                    {
                        HasBuckling = true;
                        BucklingTask = sgabt;
                    }
                    else if (ast is SGAnalysisTaskStaticLinear sgast)
                    {
                        HasStaticLinear = true;
                        StaticLinearTask = sgast;
                    }
                    else if (ast is SGAnalysisTaskStaticNonLinear sgasn)
                    {
                        HasStaticNonLinear = true;
                        StaticNonLinearTask = sgasn;
                    }
                    else if (ast is SGAnalysisTaskDynamicFrequency sgady)
                    {
                        HasDynamicFrequency = true;
                        DynamicFrequencyTask = sgady;
                    }
                    else if (ast is SGAnalysisTaskSpectralAnalysis sgaty)
                    {
                        HasSpectral = true;
                        SpectralTask = sgaty;
                        HasDynamicFrequency = true;
                        DynamicFrequencyTask = SpectralTask.mDynamicFrequencyTask;
                    }
                }
            }
        }
        /// <summary>
        /// A null or empty list leaves HasDesignTasks unchanged and DesignTasks as it was.
        /// </summary>
        public void setDesignTasks(List<SGSteelDesignTask> designTasks)
        {
            if (designTasks != null && designTasks.Count > 0)
            {
                HasDesignTasks = true;
                DesignTasks = designTasks;
            }
        }
        public bool writeScript()
        {
            // Overwrites any existing script and encodes it as Windows-1252.
            StreamWriter sw = new StreamWriter(mScriptFilePath, false, System.Text.Encoding.GetEncoding("Windows-1252"));
            sw.Write(writeScriptContents(mVersion));
            sw.Close();
            // Throws when the file is missing after writing. Otherwise the method returns true.
            if (!File.Exists(mScriptFilePath))
                throw new Exception("Unable to write script file");
            return true;
        }
        private string writeScriptContents(SGVERSION version) //Script.txt
        {
            // Versions after v12_85 add a second header string.
            string contents = StringTable.GetString(14846) + (version > SGVERSION.v12_85 ? StringTable.GetString(14596) : "");
            if (CaptureLog)
                contents += "\n" + "#SAVE " + ToFileString(mLogFilePath, version) + '\n';
            // Only v13 and v14 receive the run-silent, close and window-state lines.
            if (version > SGVERSION.v12_85)
                contents += (IncludeHeader ? ("GOTO RUN_SILENT\n") : "") + (mCloseAtEnd ? ("ST_CLOSE DISCARD=NO\n") : "") + "ST_WINDOW STATE="+WindowShowState.ToString()+'\n';
            if(mOpenTemplate)
                contents += (version < SGVERSION.v14 ? "$$EXTRACT $$INPUT_PRE:ST_EXTRACT " : "ST_OPEN ") + ToFileString(mTemplateFilePath, version) + '\n';
            // When mQueryExisting is true, the import and every analysis and design command are
            // skipped. The script then only exports and saves results for the model that is
            // already open.
            if (!mQueryExisting)
            {
                string openCommand = version < SGVERSION.v14 ? "$$EXTRACT $$INPUT_PRE:" : "ST_IMPORT ";
                // Before v14 the type text is added only when merging. From v14 onward it is
                // always present and ends in MERGE or REPLACE.
                string modelType = version < SGVERSION.v14 ? (mMergeModel ? "TYPE = SS9\n" : "") : " TYPE = SPACEGASS" + (mMergeModel ? ",MERGE" : ",REPLACE");
                contents += openCommand + modelType + " FILE = " + ToFileString(mImportTxtFilePath, version) + '\n';
                // Moving loads are imported only for v14, and only when HasMovingLoadPath is set
                // and a file path exists.
                if (version >= SGVERSION.v14 && HasMovingLoadPath && !string.IsNullOrEmpty(MovingLoadFilePath))
                {
                    string movingLoad = MovingLoadSettings.ToString();
                    contents += StringTable.GetString(1652) + movingLoad + " FILE = " + ToFileString(MovingLoadFilePath, version) + '\n';
                }
                // Tasks are emitted in a fixed order: static linear, nonlinear, buckling,
                // frequency, spectral, then design. The frequency case therefore precedes the
                // spectral case that uses it.
                if (HasStaticLinear)
                    contents += StaticLinearTask.ToString(version) + '\n';
                if (HasStaticNonLinear)
                    contents += StaticNonLinearTask.ToString(version) + '\n';
                if (HasBuckling)
                    contents += BucklingTask.ToString(version) + '\n';
                if (HasDynamicFrequency)
                    contents += DynamicFrequencyTask.ToString(version) + '\n';
                if (HasSpectral)
                    contents += SpectralTask.ToString(version) + '\n';
                if (HasDesignTasks)
                {
                    foreach (SGSteelDesignTask sgsdt in DesignTasks)
                        contents += (HasDesignTasks ? sgsdt.ToString(version) + '\n' : "");
                }
            }
            // The results file, report and Excel export share the same ResultsOptions text. They
            // differ only in the command and the target file.
            if (WriteResultsFile)
            {
                string exportCommand = version < SGVERSION.v14 ? StringTable.GetString(154) : StringTable.GetString(1625);
                contents += exportCommand + ResultsOptions.ToString(version) + " FILE = " + ToFileString(ResultsFilePath, version) + '\n';
            }
            if (HasReport)
            {
                string exportCommand = version < SGVERSION.v14 ? StringTable.GetString(154) : StringTable.GetString(1625);
                contents += exportCommand + ResultsOptions.ToString(version) + " FILE = " + ToFileString(mReportFilePath, version) + '\n';
            }
            if (HasExcel)
            {
                string exportCommand = version < SGVERSION.v14 ? "$$EXTRACT $$POST_PROCESSOR:ST_REPORT_EXCEL " : "ST_REPORT_EXCEL ";
                contents += exportCommand + ResultsOptions.ToString(version) + " FILE = " + ToFileString(mExcelFilePath, version) + '\n';
            }
            if (HasSave)
            {
                string saveCommand = version < SGVERSION.v14 ? StringTable.GetString(428) : StringTable.GetString(88);
                contents += saveCommand + ToFileString(mSaveFilePath, version) + '\n';
            }
            // Only exactly v12_85 gets these closing lines. v12 does not.
            if (version == SGVERSION.v12_85)
            {
                if (mCloseAtEnd)
                    contents += "TIMERLOG \"First model- - - - - - - - - -\"\nCLOSE DISCARD = NO\nCLOSELOG\n";
                else
                    contents += "TIMERLOG \"First model- - - - - - - - - -\"\nCLOSELOG\n";
            }
            return contents;
        }
        /// <summary>
        /// For v13 and v14 the path is wrapped between two table strings. For v12 and v12_85 it is
        /// written unchanged.
        /// </summary>
        private static string ToFileString(string filepath, SGVERSION version) { return (version > SGVERSION.v12_85 ? StringTable.GetString(3673) + filepath + StringTable.GetString(4002) : filepath); }
        /// <summary>
        /// Falls back to v14 unless the last space-separated word of the executable's parent folder
        /// parses as a number below 14. Example: "C:\Programs\Solver 12.85\app.exe" splits into 4
        /// parts, the word "12.85" parses below 14, and the result is v12_85. "C:\Solver
        /// 12.85\app.exe" has only 3 parts, so it stays v14. Only v14 or v12_85 can result.
        /// </summary>
        private void SetVersion(string exePath)
        {
            mVersion = SGVERSION.v14;
            if (string.IsNullOrEmpty(exePath))
                return;
            string[] parts = exePath.Split('\\');
            if (parts.Length > 3)
            {
                string v2 = parts[parts.Length - 2].Split(' ').Last();
                double versionNum2 = 14;
                if (double.TryParse(v2, out versionNum2) && versionNum2 < 14)
                    mVersion = SGVERSION.v12_85;
            }
        }
        /// <summary>
        /// Comparisons such as version &lt; v14 depend on these underlying values staying in
        /// ascending order.
        /// </summary>
        public enum SGVERSION { v12 = -1, v12_85 = 0, v13 = 1, v14 = 2 };
        public enum SGWINDOWSHOWSTATE { Normal, Minimised, Maximised }
    }
}
