/*
 * Grasshopper components that assemble the SpaceGass moving-load inputs, from single alignment
 * points up to scenarios and generation settings. Point components turn a coordinate, or a node ID
 * plus offset, into an alignment point. The alignment component joins those points into an
 * alignment, the path component offsets that alignment into a vehicle path, and the scenario
 * combine and scenario components build the load-case scenario. Coordinates, radii and offsets
 * read from the Rhino document are multiplied by GGRhino.mScaleFromCAD before they reach the
 * structure objects. Components that allocate shared objects through valroLixUtil record the
 * returned IDs in mExistData and pass them back to the matching release call in ClearData.
 */
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using System.Collections.Generic;
using System;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// SpaceGass Moving Load Generation settings, used when applying a SpaceGass moving Load File using the SpaceGass14 options
  /// </summary>
  public class drariVoMovingLoadSettings : valroLixComp
  {
    /// <inheritdoc/>
    public drariVoMovingLoadSettings() : base(valroLix.mPref + "MovingLoadSettings", "ggMLS", "SpaceGass Moving Load Settings. These are the settings that are used when applying a SpaceGass moving Load File using the SpaceGass14 options. XX ONLY WORKS IN SPACEGASS 14", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    /// <inheritdoc/>
    public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }

    /// <inheritdoc/>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // Inputs 0 and 1 are marked optional below, so an unwired list is allowed and leaves the
      // matching ID list null in SolveInstance.
      pManager.AddGenericParameter("Members", "M", "Members to be Included in Load Generation. Defaults to All", GH_ParamAccess.list);
      pManager.AddGenericParameter("Plates", "P", "Plates to be Included in Load Generation. Defaults to All", GH_ParamAccess.list);
      pManager.AddBooleanParameter("Retain Gen Loads", "R", "Retain generated loads", GH_ParamAccess.item, true);
      pManager.AddBooleanParameter("Closest Members", "C", "Apply loads to closest members", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Ignore Transfer Loads", "T", "Ignore loads that transfer load to just one member", GH_ParamAccess.item, false);
      pManager.AddNumberParameter("Vert Proximity", "V", "Vertical proximity when applying loads. Zero to ignore, greater than zero to check for within Proximity", GH_ParamAccess.item, 0);
      pManager.AddBooleanParameter("Load within Path", "L", "Keep loads within travel path", GH_ParamAccess.item, false);
      pManager[0].Optional = pManager[1].Optional = true;
    }

    /// <inheritdoc/>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Moving Load Settings", "S", "Moving Load Generation Settings", GH_ParamAccess.item); }

    /// <inheritdoc/>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // Both ID lists start as null rather than empty; a null list reaches the settings
      // constructor whenever its input supplies no data.
      List<GH_Beam> beams = new List<GH_Beam>();
      List<GH_FiniteElem> elems = new List<GH_FiniteElem>();
      List<int> beamIDs = null, elemIDs = null;
      // GetDataList returns false when the input has no data, so beamIDs is created only when
      // members were actually supplied; null entries in the list are skipped.
      if (DA.GetDataList(0, beams))
      {
        beamIDs = new List<int>();
        foreach (GH_Beam b in beams)
          if (b != null)
            beamIDs.Add(b.Value.ID);
      }
      if (DA.GetDataList(1, elems))
      {
        elemIDs = new List<int>();
        foreach (GH_FiniteElem b in elems)
          if (b != null)
            elemIDs.Add(b.Value.ID);
      }
      // Each GetData below writes straight into a field of this settings object through ref, so a
      // field keeps its constructor value if an input yields nothing.
      SGMovingLoadGenerationSettings loadGenSettings =new SGMovingLoadGenerationSettings(beamIDs, elemIDs);
      DA.GetData(2, ref loadGenSettings.mRetainGenLoads);
      DA.GetData(3, ref loadGenSettings.mApplyLoadToClosest);
      DA.GetData(4, ref loadGenSettings.mIgnoreTranferOneMember);
      // Vertical proximity is passed on unscaled, unlike the lengths in the path and point
      // components.
      DA.GetData(5, ref loadGenSettings.mVerticalProximity);
      DA.GetData(6, ref loadGenSettings.mKeepLoadWithinTravelPath);

      DA.SetData(0, new GH_MovingLoadGenSettings(loadGenSettings));
    }

    /// <inheritdoc/>
    public override Guid ComponentGuid { get { return new Guid("{96038185-015B-40B9-9E9E-B529299094D8}"); } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
  }
  /// <summary>
  /// SpaceGass Moving Load Scenario
  /// </summary>
  /// <search>
  /// drariVoMovingLoadScenario, ggMLS, SpaceGass Moving Load Scenario, SpaceGass, MovingLoadScenario
  /// </search>
  public class drariVoMovingLoadScenario : valroLixComp
  {
    /// <inheritdoc/>
    public drariVoMovingLoadScenario() : base(valroLix.mPref + "MovingLoadScenario", "ggMLS", "SpaceGass Moving Load Scenario", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    /// <inheritdoc/>
    public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

    /// <inheritdoc/>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddIntegerParameter("Start Case No", "LC", "Starting Load Case Number for Moving Case Generation", GH_ParamAccess.item);
      pManager.AddGenericParameter("Scenario Combines", "C", "List of Scenario Combine Situations", GH_ParamAccess.list);
      pManager.AddNumberParameter("Time Interval", "I", "Time Interval in seconds", GH_ParamAccess.item, 1);
      pManager[2].Optional = true;
    }

    /// <inheritdoc/>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("ML Scenario", "S", "Moving Load Scenario", GH_ParamAccess.item); }

    /// <inheritdoc/>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // iBaseCase and dInterval start at 100 and 1, but the ref reads below overwrite them
      // whenever the inputs supply values.
      string name = "";
      int iBaseCase = 100;
      List<GH_MovingLoadScenarioCombine> commands = new List<GH_MovingLoadScenarioCombine>();
      double dInterval = 1;
      // Name and start case are both required; && stops at the first failed read, and when either
      // is missing nothing is allocated and the output stays empty.
      if (DA.GetData(0, ref name) && DA.GetData(1, ref iBaseCase))
      {
        List<ZenviNia.Structure.SpaceGass.SGMovingLoadScenarioCombine> comb = new List<ZenviNia.Structure.SpaceGass.SGMovingLoadScenarioCombine>();
        // Scenario combines are optional, so comb may stay empty and the scenario is still
        // allocated.
        if (DA.GetDataList(2, commands))
          comb.AddRange(commands.Select(x => x.Value));
        DA.GetData(3, ref dInterval);
        ZenviNia.Structure.SpaceGass.SGMovingLoadScenario pp = valroLixUtil.allocateMovingBridgeLoad(name, iBaseCase, dInterval, comb);
        // The new scenario's ID is kept so ClearData can release it before the next solution.
        mExistData.Add(pp.ID);
        DA.SetData(0, new GH_MovingLoadScenario(pp));
      }
    }

    /// <inheritdoc/>
    public override void ClearData()
    {
      // Release must run before Clear, because it needs the recorded IDs; base.ClearData then
      // resets the component's outputs.
      valroLixUtil.releaseMovingBridgeLoad(mExistData);
      mExistData.Clear();
      base.ClearData();
    }
    /// <inheritdoc/>
    public override Guid ComponentGuid { get { return new Guid("{C0141718-51E1-4BE5-BB89-B3159C49F1FD}"); } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
  }
  /// <summary>
  /// Creates a SpaceGass Vehicle Moving Load Scenario Combination
  /// </summary>
  /// <search>
  /// drariVoMovingLoadScenarioCombine, ggMLSC, Generate a SpaceGass Moving Load Scenario Combination, SpaceGass, MovingLoadScenarioCombine
  /// </search>
  public class drariVoMovingLoadScenarioCombine : valroLixComp
  {
    /// <inheritdoc/>
    public drariVoMovingLoadScenarioCombine() : base(valroLix.mPref + "MovingLoadScenarioCombine", "ggMLSC", "Generate a Moving Load Scenario Combination", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    /// <inheritdoc/>
    public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

    /// <inheritdoc/>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Combine Load Case", "C", "Load Case to combine scenario with", GH_ParamAccess.item);
      pManager.AddIntegerParameter("Start Combo Case", "S", "Starting Combination Case integer ID", GH_ParamAccess.item);
      pManager.AddNumberParameter("Scenario Factor", "F", "Scenario Factor", GH_ParamAccess.item, 1);
      pManager.AddNumberParameter("Load Case Factor", "F", "Load Case Factor", GH_ParamAccess.item, 1);
    }

    /// <inheritdoc/>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Scenario Combine", "C", "Scenario Combine Item", GH_ParamAccess.item);
    }

    /// <inheritdoc/>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // These start values are overwritten by the reads, because factor inputs 2 and 3 both
      // default to 1.
      double dFactor = 0, dLoadFactor = 0;
      int iBase = 0;
      IGH_ComboCandidate combo = null;
      // Both the load case and the start combination number are required; otherwise no combine
      // item is produced.
      if (DA.GetData(0, ref combo) && DA.GetData(1, ref iBase))
      {
        DA.GetData(2, ref dFactor);
        DA.GetData(3, ref dLoadFactor);
        // Only the ID of the chosen load case or combination is stored; the object itself is not
        // kept.
        ZenviNia.Structure.SpaceGass.SGMovingLoadScenarioCombine command = new ZenviNia.Structure.SpaceGass.SGMovingLoadScenarioCombine(dFactor, combo.ID, dLoadFactor, iBase);
        DA.SetData(0, new GH_MovingLoadScenarioCombine(command));
      }
    }

    /// <inheritdoc/>
    public override Guid ComponentGuid { get { return new Guid("{BFD4BCE2-6845-4DE3-9317-1026DA3B03AA}"); } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
  }
  /// <summary>
  /// Vehicle Path
  /// </summary>
  /// <search>
  /// drariVoPath, ggP, Vehicle Path, SpaceGass, Path
  /// </search>
  public class drariVoPath : valroLixComp
  {
    /// <inheritdoc/>
    public drariVoPath() : base(valroLix.mPref + "Path", "ggP", "Vehicle Path", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { }
    /// <inheritdoc/>
    public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

    /// <inheritdoc/>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddGenericParameter("Alignment", "A", "Alignment", GH_ParamAccess.item);
      pManager.AddNumberParameter("Offset", "O", "Path offset from the base Alignment", GH_ParamAccess.item, 0);
    }

    /// <inheritdoc/>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Path", "P", "Path", GH_ParamAccess.item);
      pManager.AddCurveParameter("Curve", "C", "Path Curve", GH_ParamAccess.item);
    }

    /// <inheritdoc/>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string name = "";
      GH_StructAlignment align = null;
      double dOff = 0;
      // Name and alignment are required; the offset input defaults to 0, which places the path on
      // the base alignment.
      if (DA.GetData(0, ref name) && DA.GetData(1, ref align))
      {
        // The offset is multiplied by the CAD scale before allocation, so the path is stored in
        // structure units; for example, with a scale of 1000 an offset of 2.5 becomes 2500.
        double dScale = GGRhino.GGRhino.mScaleFromCAD;

        DA.GetData(2, ref dOff);
        PathVehicle path = valroLixUtil.allocatePath(name, align.Value as ZenviNia.Structure.Alignment, dOff * dScale);
        try
        {
          // The curve comes from the path's alignment, and mXformToCAD maps it back into Rhino
          // document space for display; a null curve is passed to the output as it is.
          Rhino.Geometry.Curve c = path.Alignment.getCurve();
          if (c != null)
            c.Transform(GGRhino.GGRhino.mXformToCAD);
          // The ID is recorded, and both outputs are set, only if curve generation did not throw;
          // a failure instead adds an error message to the component.
          mExistData.Add(path.ID);
          DA.SetData(0, new GH_StructPath(path));
          DA.SetData(1, c);
        }
        catch
        {
          AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Error Generating Path Curve");
        }
      }
    }

    /// <inheritdoc/>
    public override void ClearData()
    {
      // Releases every path allocated since the last clear, then forgets the IDs before the base
      // reset.
      valroLixUtil.releasePaths(mExistData);
      mExistData.Clear();
      base.ClearData();
    }
    /// <inheritdoc/>
    public override Guid ComponentGuid { get { return new Guid("{A2770257-2556-4D86-85DB-D6256A889363}"); } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.rhCurve; } }
  }
  /// <summary>
  /// Path Alignment which is required for defining dynamic moving vehicular load path
  /// </summary>
  /// <search>
  /// drariVoPathAlignment, ggA, GSA Alignment, SpaceGass, PathAlignment
  /// </search>
  public class drariVoPathAlignment : valroLixComp
  {
    /// <inheritdoc/>
    public drariVoPathAlignment() : base(valroLix.mPref + "PathAlignment", "ggA", "GSA Alignment", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    /// <inheritdoc/>
    public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

    /// <inheritdoc/>
    protected override void RegisterInputParams(GH_InputParamManager pManager) { pManager.AddGenericParameter("Alignment Points", "P", "List of Alignment Points to construct a base alignment", GH_ParamAccess.list); }
    
    /// <inheritdoc/>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Path Alignment", "A", "Path Alignment which can be used to generate subsequate Paths off", GH_ParamAccess.item); }
    
    /// <inheritdoc/>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<GH_StructAlignPoint> points = new List<GH_StructAlignPoint>();
      // The alignment is built only when at least one point is supplied, and it is given an empty
      // name.
      if (DA.GetDataList(0, points))
      {
        // ConvertAll unwraps each Grasshopper goo into its AlignmentPoint, keeping the input
        // order.
        ZenviNia.Structure.Alignment align = valroLixUtil.allocateAlignment("", points.ConvertAll(x => x.Value));
        mExistData.Add(align.ID);
        DA.SetData(0, new GH_StructAlignment(align));
      }
    }

    /// <inheritdoc/>
    public override void ClearData()
    {
      // Mirrors the allocation above: alignments allocated by this component are released before
      // the IDs are cleared.
      valroLixUtil.releaseAlignments(mExistData);
      mExistData.Clear();
      base.ClearData();
    }

    /// <inheritdoc/>
    public override Guid ComponentGuid { get { return new Guid("{3B8883B4-3985-45B1-830F-AE191F5C7F45}"); } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.rhCurve; } }
  }
  /// <summary>
  /// Creates an SpaceGass Alignment point at a defined coordinate. By default the SpaceGass moving load will be an X Vector. This needs to be an point along path in global Y or X direction
  /// </summary>
  /// <search>
  /// drariVoPathAlignmentPoint, ggPAP, Path Alignment Point, SpaceGass, PathAlignmentPoint
  /// </search>
  public class drariVoPathAlignmentPoint : valroLixComp
  {
    /// <inheritdoc/>
    public drariVoPathAlignmentPoint() : base(valroLix.mPref + "PathAlignmentPoint", "ggPAP", "Path Alignment Point", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    /// <inheritdoc/>
    public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

    /// <inheritdoc/>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddPointParameter("Point", "P", "Point", GH_ParamAccess.item);
      pManager.AddNumberParameter("Radius", "R", "Radius, Radius based on Rhino document units", GH_ParamAccess.item, 0);
    }

    /// <inheritdoc/>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Point", "P", "Point", GH_ParamAccess.item); }

    /// <inheritdoc/>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      double dRad = 0;
      Point3d coor = Point3d.Origin;
      // Without a point nothing is output; the radius defaults to 0.
      if (DA.GetData(0, ref coor))
      {
        double dScale = GGRhino.GGRhino.mScaleFromCAD;
        DA.GetData(1, ref dRad);
        // Point3d times a scalar scales every coordinate, so with a scale of 1000 the point (2, 3,
        // 0) and radius 0.5 become (2000, 3000, 0) and 500.
        DA.SetData(0, new GH_StructAlignPoint(new AlignmentPoint(coor * dScale, dRad * dScale)));
      }
    }

    /// <inheritdoc/>
    public override Guid ComponentGuid { get { return new Guid("359a9452-51c8-4f92-a2c9-40608151f973"); } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.rhPoint; } }
  }
  /// <summary>
  /// Creates an SpaceGass Alignment point at a defined coordinate. By default the SpaceGass moving load will be an X Vector. This needs to be an point along path in global Y or X direction
  /// </summary>
  /// <search>
  /// drariVoPathAlignmentPointByNode, ggPAPbN, Path Alignment Point By Node, SpaceGass, PathAlignmentPointNode
  /// </search>
  public class drariVoPathAlignmentPointByNode : valroLixComp
  {
    /// <inheritdoc/>
    public drariVoPathAlignmentPointByNode() : base(valroLix.mPref + "PathAlignmentPointNode", "ggPAPBN", "Path Alignment Point By Node", valroLix.mGHCat, valroLix.mGHSubCat + "LoadsBridge") { Hidden = true; }
    /// <inheritdoc/>
    public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

    /// <inheritdoc/>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Node", "N", "Structural Node to represent path station", GH_ParamAccess.item);
      pManager.AddVectorParameter("Offset Vector", "O", "Vector to Define X, Y and Z global offsets from Node at Station Points", GH_ParamAccess.item);
      pManager.AddNumberParameter("Radius", "R", "Radius, Radius based on Rhino document units", GH_ParamAccess.item, 0);
      // The offset vector is optional; when it is unwired, vec stays Vector3d.Unset.
      pManager[1].Optional = true;
    }

    /// <inheritdoc/>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Point", "P", "Point", GH_ParamAccess.item); }

    /// <inheritdoc/>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_Node node = null;
      Vector3d vec = Vector3d.Unset;
      double dRad = 0;
      if (DA.GetData(0, ref node))
      {
        // If the offset input is empty, vec keeps its Unset value, which fails IsValid below.
        DA.GetData(1, ref vec);
        double dScale = GGRhino.GGRhino.mScaleFromCAD;
        DA.GetData(2, ref dRad);
        // A valid offset is scaled component by component, for example (1, 2, 0) at scale 1000
        // becomes (1000, 2000, 0); Unset is passed through unscaled, and the node is referenced
        // only by its ID.
        DA.SetData(0, new GH_StructAlignPoint(new AlignmentPoint(node.Value.ID, vec.IsValid ? new Vector3d(vec.X * dScale, vec.Y * dScale, vec.Z * dScale) : vec, dRad * dScale)));
      }
    }

    /// <inheritdoc/>
    public override Guid ComponentGuid { get { return new Guid("{7425D7A9-FB2E-46FE-89FC-0FD64759328A}"); } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.rhPoint; } }
  }
}
