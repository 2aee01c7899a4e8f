/*
 * Writes a moving-load text file from a structure analysis model, section by section, into one
 * overwritten file. The generator reads the model's collections of scenarios, travel paths, user
 * vehicle pressures, user vehicles and path vehicles, and writes each entry with its own ToString.
 * Each section starts with a blank line and header lines taken from StringTable. Scenarios are
 * followed by the combine rows gathered from them, user vehicles by their wheel loads, and path
 * vehicles by their alignment points. Two small row types are also defined here: a scenario
 * combine row and a formatter for generation settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.SpaceGass {
    /// <summary>
    /// One combine row: the scenario index and factor, the load case it is combined with and that
    /// case's factor, and the starting combination case number.
    /// </summary>
    public class SGMovingLoadScenarioCombine {
    public int ScenarioIndex;
    public double ScenarioFactor = 1;
    public int LoadCaseToCombineWith;
    public double LoadCaseFactor = 1;
    public int StartingCombinationCase;
    public SGMovingLoadScenarioCombine() { }
    /// <summary>
    /// ScenarioIndex is not set here, so it stays 0 until assigned.
    /// </summary>
    public SGMovingLoadScenarioCombine(double scenarioFactor, int loadCaseToCombineWith, double loadCaseFactor, int startingCombinationCase) {
      ScenarioFactor = scenarioFactor;
        LoadCaseToCombineWith = loadCaseToCombineWith;
    LoadCaseFactor = loadCaseFactor;
        StartingCombinationCase = startingCombinationCase;
    }
    /// <summary>
    /// Joins the five fields in declaration order with StringTable entry 11330 between them, and
    /// formats the two factors with valleBex.niDOT.
    /// </summary>
    public override string ToString() {
      return ScenarioIndex.ToString() + StringTable.GetString(11330) + ScenarioFactor.ToString(valleBex.niDOT) + StringTable.GetString(11330) + LoadCaseToCombineWith.ToString() + StringTable.GetString(11330) + LoadCaseFactor.ToString(valleBex.niDOT) + StringTable.GetString(11330) + StartingCombinationCase.ToString();
    }
  }
  public class SGMovingLoadFileGenerator {
    private StructureAnalysisModel mModel;
      private Units.Length Lu;
      private Units.Force Fu = Units.Force.kN;
    private Units.Stress Su = Units.Stress.kPa;
    private CARTAXIS LO = CARTAXIS.Z;
    public SGMovingLoadFileGenerator(StructureAnalysisModel model) {
      mModel = model;
    }
    /// <summary>
    /// Sections are written in a fixed order, and the two nested tables come right after the
    /// sections they are gathered from. The method returns true whenever it finishes, and any
    /// exception from writing reaches the caller.
    /// </summary>
    public bool exportFile(string filepath) {
      // Passing false overwrites an existing file. The using block disposes the writer, which
      // flushes it, even when a section throws.
      using (StreamWriter sw = new StreamWriter(filepath, false)) {
        writeFileHeader(sw);
        writeScenarioDefinitions(sw);
        writeLoadTravelPaths(sw);
        writeUserVehiclePressureLoads(sw);
        writeUserVehicles(sw);
        writePathVehicles(sw);
      }
      return true;
    }
    private bool writeFileHeader(StreamWriter sw) {
      sw.WriteLine(StringTable.GetString(11281) + Lu.ToString());
      sw.WriteLine(StringTable.GetString(11328) + Fu.ToString());
      sw.WriteLine(StringTable.GetString(11340) + LO.ToString() + StringTable.GetString(11688));
      return true;
    }
    private bool writeScenarioDefinitions(StreamWriter sw) {
      List<SGMovingLoadScenarioCombine> combs = new List<SGMovingLoadScenarioCombine>();
      sw.WriteLine();
            sw.WriteLine(StringTable.GetString(11696));
            sw.WriteLine(StringTable.GetString(11710));
            sw.WriteLine(StringTable.GetString(11726));
      // Null scenarios are skipped. Combines from all scenarios are collected in order, so the
      // combine table follows the whole scenario table and does not sit between scenarios.
      foreach (SGMovingLoadScenario scen in mModel.mCollections.bridges) {
        if (scen == null)
          continue;
        sw.WriteLine(scen.ToString());
              combs.AddRange(scen.LoadCaseCombines);
      }
      writeSGMovingLoadScenarioCombines(sw, combs);
            return true;
    }
    /// <summary>
    /// Rows are written in list order. An empty list still writes the blank line and both header
    /// lines.
    /// </summary>
    private bool writeSGMovingLoadScenarioCombines(StreamWriter sw, List<SGMovingLoadScenarioCombine> combs) {
      sw.WriteLine();
            sw.WriteLine(StringTable.GetString(10954));
      sw.WriteLine(StringTable.GetString(10826));
      foreach (SGMovingLoadScenarioCombine comb in combs) {
        sw.WriteLine(comb.ToString());
      }
      return true;
    }
    /// <summary>
    /// The travel path section is always written, even with no path loads.
    /// </summary>
    private bool writeLoadTravelPaths(StreamWriter sw) {
      sw.WriteLine();
      sw.WriteLine(StringTable.GetString(10422));
      sw.WriteLine(StringTable.GetString(10424));
      sw.WriteLine(StringTable.GetString(10249));
      foreach (PathLoad pl in mModel.mCollections.pathLoads)
        sw.WriteLine(pl.ToString());
      return true;
    }
    /// <summary>
    /// This is the only section that is left out entirely, including its headers, when its
    /// collection is empty.
    /// </summary>
    private bool writeUserVehiclePressureLoads(StreamWriter sw) {
      if (mModel.mCollections.userVehiclePressures.Count == 0)
        return true;
      sw.WriteLine();
      sw.WriteLine(StringTable.GetString(10309));
      sw.WriteLine(StringTable.GetString(10332));
      // The units line uses Lu three times and Su four times, with StringTable entry 15826 between
      // them. Su is fixed at kPa.
      sw.WriteLine(StringTable.GetString(10688) + Lu.ToString() + StringTable.GetString(15826) + Lu.ToString() + StringTable.GetString(15826) + Lu.ToString() + StringTable.GetString(15826) + Su.ToString() + StringTable.GetString(15826) + Su.ToString() + StringTable.GetString(15826) + Su.ToString() + StringTable.GetString(15826) + Su.ToString());
      foreach (SGUserVehiclePressureLoad uvpl in mModel.mCollections.userVehiclePressures) {
        sw.WriteLine(uvpl.ToString());
      }
      return true;
    }
    /// <summary>
    /// Wheel loads from every user vehicle are gathered in vehicle order and written as one table
    /// after all vehicle rows.
    /// </summary>
    private bool writeUserVehicles(StreamWriter sw) {
      List<SGVehicleWheelLoad> wheels = new List<SGVehicleWheelLoad>();
      sw.WriteLine();
            sw.WriteLine(StringTable.GetString(15693));
      sw.WriteLine(StringTable.GetString(15026));
      foreach (UserVehicle userVeh in mModel.mCollections.userVehicles) {
        sw.WriteLine(userVeh.ToString());
        wheels.AddRange(userVeh.getWheelLoads());
      }
      writeVehicleWheelLoads(sw, wheels);
            return true;
    }
    private bool writeVehicleWheelLoads(StreamWriter sw, List<SGVehicleWheelLoad> loads) {
      sw.WriteLine();
            sw.WriteLine(StringTable.GetString(15040));
            sw.WriteLine(StringTable.GetString(14963));
      foreach (SGVehicleWheelLoad vh in loads) {
        sw.WriteLine(vh.ToString());
      }
      return true;
    }
    /// <summary>
    /// Each path vehicle's alignment is tagged with that vehicle's ID through StartIndex. This lets
    /// the point table link each point back to its vehicle.
    /// </summary>
    private bool writePathVehicles(StreamWriter sw) {
      List<Alignment> alignments = new List<Alignment>();
      sw.WriteLine();
            sw.WriteLine(StringTable.GetString(14939));
            sw.WriteLine(StringTable.GetString(15180));
      foreach (PathVehicle pathVeh in mModel.mCollections.pathVehicles) {
        sw.WriteLine(pathVeh.ToString());
        Alignment header = pathVeh.Alignment;
        header.StartIndex = pathVeh.ID;
        alignments.Add(header);
      }
      writeUserVehicleDistributionAlignments(sw, alignments);
      return true;
    }
    /// <summary>
    /// Every point gets PathIndex set from its alignment's StartIndex before it is written. For
    /// example, the points of the vehicle with ID 3 are all written with PathIndex 3.
    /// </summary>
    private bool writeUserVehicleDistributionAlignments(StreamWriter sw, List<Alignment> alignments) {
      sw.WriteLine();
      sw.WriteLine(StringTable.GetString(14518));
            sw.WriteLine(StringTable.GetString(14438));
      foreach (Alignment a in alignments) {
        foreach (AlignmentPoint point in a.Points) {
          point.PathIndex = a.StartIndex;
          sw.WriteLine(point.ToString());
        }
      }
      return true;
    }
  }
    /// <summary>
    /// Settings for generating moving loads: optional member and plate lists, flags, and a vertical
    /// proximity value, rendered as text by ToString.
    /// </summary>
    public class SGMovingLoadGenerationSettings {
    internal StructList MemberList = null, PlateList = null;
    public bool mApplyLoadToClosest = false, mIgnoreTranferOneMember = false;

    public double mVerticalProximity = 0;
    public bool mKeepLoadWithinTravelPath = false;

    public bool mRetainGenLoads = true;
    public SGMovingLoadGenerationSettings() { }
      /// <summary>
      /// A null list leaves the matching field null. Each list that is given is wrapped in a
      /// StructList with index -1, an empty name and the member or area type.
      /// </summary>
      public SGMovingLoadGenerationSettings(List<int> members, List<int> plates) {
          if (members != null)
              MemberList = new StructList(-1, "", StructListType.MEMBER, members);
      if (plates != null)
              PlateList = new StructList(-1, "", StructListType.AREA, plates);
    }
        public override string ToString() {
          // The member and plate segments appear only when those lists exist. Each flag writes
          // entry 4335 when true and 4324 when false. A vertical proximity that is 0 or below
          // writes the same 4324 text as a false flag. For example, 2.5 writes the value between
          // entries 4513 and 4516.
          return (MemberList != null ? StringTable.GetString(14429) + MemberList.getListText() + StringTable.GetString(1597) : "") + (PlateList != null ? StringTable.GetString(4242) + PlateList.getListText() + StringTable.GetString(1597) : "") + StringTable.GetString(4322) + (mRetainGenLoads ? StringTable.GetString(4335) : StringTable.GetString(4324)) + StringTable.GetString(4337) + (mApplyLoadToClosest ? StringTable.GetString(4335) : StringTable.GetString(4324)) + StringTable.GetString(4142) + (mIgnoreTranferOneMember ? StringTable.GetString(4335) : StringTable.GetString(4324)) + StringTable.GetString(4168) + (mVerticalProximity > 0 ? StringTable.GetString(4513) + mVerticalProximity.ToString(valleBex.ni) + StringTable.GetString(4516) : StringTable.GetString(4324)) + StringTable.GetString(4522) + (mKeepLoadWithinTravelPath ? StringTable.GetString(4335) : StringTable.GetString(4324));
           }
  }
}
