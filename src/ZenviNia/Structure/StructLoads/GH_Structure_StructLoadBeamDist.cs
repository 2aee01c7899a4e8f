/*
 * Defines the beam and node load types that convert themselves into IFC structural loads. Most
 * ApplyToModel overrides read the load's own fields, build an IFC load object on model.m_ifcDoc
 * and hand it to lc.addLoad with the target members found through the base class; the gravity load
 * instead sets the case's self-weight vector. Prestress and node loads below small tolerances are
 * not added. The Parse helpers split a text record into fields, and only the node parser returns
 * an object.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.StructLoads
{
   /// <summary>
   /// Load applied to a beam at a certain position 
   /// </summary>
   public class StructLoadBeamPoint : StructLoadDist
   {
      public double Position { get { return LoadPosition; } set { LoadPosition = value; } }
      /// <summary>
      /// Defaults to 0.5. A non-negative value is used as the distance along the beam, or as a
      /// percentage of its length for a BeamPointLoad with IsPercent set; a negative value is read
      /// as a fraction of the length with its sign removed.
      /// </summary>
      internal double LoadPosition = 0.5;
      protected StructLoadBeamPoint(int beam, int caseID, AxisReference axis, double position, Vector3d load) : base(beam, caseID, axis, false, load)
      {
         LoadPosition = position;
      }
      /// <summary>
      /// Returns null for every input; a list with no fields stops before its first field is
      /// cleaned.
      /// </summary>
      internal static StructLoad2DFace ParseBeamPoint(List<string> fields, StructureModel.ScaleFactors scale)
      {
         if (fields != null)
         {
            if (fields.Count < 1)
               return null;
            TextFields.Clean(fields[0]);
         }
         return null;
      }
      internal override void ApplyToModel(IfcStructuralAnalysisModel model, IfcStructuralLoadCase lc)
      {
         List<int> elems = new List<int>() { mAppliedTo };
         if (elems == null)
            return;
         // Member-projected axes are the default; only GLOBAL loads switch this off.
         bool mbr_proj = true; // IFC applies axis to projection
         Vector3d vec = LoadVector;
         // For GLOBAL loads the vector is reordered to (X, -Z, Y): a load of (1, 2, 3) becomes (1,
         // -3, 2).
         if (mAxisRef == AxisReference.GLOBAL)
         {
            vec = new Vector3d(LoadVector.X, -LoadVector.Z, LoadVector.Y); // global axis in Ifc calcs is along beam not global
            mbr_proj = false;
         }
         IfcStructuralLoadSingleForce lsf = new IfcStructuralLoadSingleForce(model.m_ifcDoc) 
            { Name = "Fixed End Forces Case: " + LoadCaseId.ToString() + " Element: " + Name,
            Force = vec, Moment = Vector3d.Zero };
         double dist = LoadPosition;
         BeamPointLoad pointLoad = this as BeamPointLoad;
         // Percent case: a beam of length 8 with LoadPosition 25 gives 8 * 25 / 100 = 2; a null
         // element or invalid line leaves the raw 25.
         if (pointLoad != null && pointLoad.IsPercent)
         { // position given as a percentage of the beam length
            StructElem el = ModelContext.mModel.mElements[elems[0]];
            if (el != null)
            {
               Line ln = el.line();
               if (ln.IsValid)
                  dist = ln.Length * LoadPosition / 100;
            }
         }
         // A shared configuration is built only for non-negative positions; negative ones get
         // their own per element below.
         IfcStructuralLoadConfiguration cfg = null;
         if (LoadPosition >= 0)
            cfg = new IfcStructuralLoadConfiguration(lsf, dist);
         List<IfcStructuralAction> acts = new List<IfcStructuralAction>();
         for (int i = 0; i < elems.Count; i++)
         {
            IfcStructuralLoadConfiguration useCfg = cfg;
            StructElem se = ModelContext.mModel.mElements[elems[i]];
            IfcStructuralCurveMember ifCurve = se.mIfcBeam as IfcStructuralCurveMember;
            // Elements whose IFC object is not a curve member get no action.
            if (ifCurve != null)
            {
               // Negative position: LoadPosition -0.25 on an element of length 8 gives 8 * 0.25 =
               // 2.
               if (LoadPosition < 0)
               {
                  Line ln = se.line();
                  dist = ln.Length * (-LoadPosition);
                  useCfg = new IfcStructuralLoadConfiguration(lsf, dist);
               }
               acts.Add(new IfcStructuralCurveAction(lc, ifCurve, useCfg, mbr_proj, false, IfcStructuralCurveActivityTypeEnum.DISCRETE));
            }
         }
      }
   }
   /// <summary>
   /// Equal, opposite, self-cancelling concentrated loads applied to a beam or bar element that results in a change in axial force in the structure.
   /// </summary>
   public class StructLoadBeamPrestress : StructLoad 
   {
      public StructLoadBeamPrestress(int beam, int caseID, double load) : base(beam, caseID, load) { }
      /// <summary>
      /// Loads with magnitude at or below 1e-8 are skipped; otherwise the value becomes the X
      /// component of a single constant force on the beam's curve member.
      /// </summary>
      internal override void ApplyToModel(IfcStructuralAnalysisModel model, IfcStructuralLoadCase lc)
      {
         double val = Math.Abs(LoadValue);
         double tolerance = 1e-08;
         if (val > tolerance)
         {
            IfcStructuralLoadSingleForce lsf = new IfcStructuralLoadSingleForce(model.m_ifcDoc) { Name = "Prestress", ForceX = LoadValue };
            lc.addLoad(Name, GetCurveMembers(), lsf, true, false, IfcStructuralCurveActivityTypeEnum.CONST, new List<int>());
         }
      }
   }
   /// <summary>
   /// Load specified per unit length of beam. 
   /// </summary>
   public class StructLoadBeamUDL : StructLoadDist 
   {
      public StructLoadBeamUDL() : base() { }
      public StructLoadBeamUDL(int beam, int caseID, AxisReference axis, bool proj, Vector3d load) : base(beam, caseID, axis, proj, load) { }
      /// <summary>
      /// The moment stays zero, so only a non-zero linear force is set; GLOBAL loads clear the
      /// member-projection flag, and mProjected is passed alongside it.
      /// </summary>
      internal override void ApplyToModel(IfcStructuralAnalysisModel model, IfcStructuralLoadCase lc)
      {
         bool mbr_proj = true; // IFC applies axis to projection
         Vector3d vector = LoadVector, moment = Vector3d.Zero;
         if (mAxisRef == AxisReference.GLOBAL)
            mbr_proj = false;
         IfcStructuralLoadLinearForce lf = new IfcStructuralLoadLinearForce(model.m_ifcDoc) { Name = Name };
         if (vector.IsZero == false)
            lf.LinearForce = vector;
         if (moment.IsZero == false)
            lf.LinearMoment = moment;
         lc.addLoad(Name, GetCurveMembers(), lf, mbr_proj, mProjected, new List<int>());
      }
   }
   /// <summary>
   /// Load specifying free-end temperature change along beam length.
   /// </summary>
   public class StructLoadBeamTemp : StructLoad 
   {
      internal TYPE LoadType;
      internal double Position1, Position2, SecondLoad;
      public enum TYPE : int
      {
         CONS = 0,
         DeltaY = 1,
         DeltaZ = 2,
      }
      /// <summary>
      /// Single-value form; both positions and the second value stay 0.
      /// </summary>
      public StructLoadBeamTemp(int beam, int caseID, TYPE type, double load) : base(beam, caseID, load)
      {
         LoadType = type;
      }
      public StructLoadBeamTemp(int beam, int caseID, TYPE type, double pos_1, double load, double pos_2, double load2) : base(beam, caseID, load)
      {
         LoadType = type;
         Position1 = pos_1;
         Position2 = pos_2;
         SecondLoad = load2;
      }
      internal static StructLoadBeamTemp Parse(string str, StructureModel.ScaleFactors scale)
      {
         return ParseTemp(getFields(str), scale);
      }
      internal static StructLoadBeamTemp ParseTemp(List<string> items, StructureModel.ScaleFactors scale)
      {
         if (items != null)
         {
            TextFields.Clean(items[0]);
         }
         return null;
      }
      /// <summary>
      /// Only LoadValue enters the IFC temperature load; its other two values are passed as 0, and
      /// the load is constant along the beam's curve member.
      /// </summary>
      internal override void ApplyToModel(IfcStructuralAnalysisModel model, IfcStructuralLoadCase lc)
      {
         IfcStructuralLoadTemperature lt = new IfcStructuralLoadTemperature(model.m_ifcDoc, LoadValue, 0, 0) { Name = Name };
         lc.addLoad(Name, GetCurveMembers(), lt, true, false, IfcStructuralCurveActivityTypeEnum.CONST, new List<int>());
      }
   }
   /// <summary>
   /// Load applied to a node at a specific location. 
   /// </summary>
   public class StructLoadNode : StructLoad, IStructPointLoad, IStructLoadDirected
   {
      internal int AxisId;
      internal Vector3d Force, Moment;
      /// <summary>
      /// Invalid vectors become zero and components smaller than 1e-6 in size snap to 0:
      /// (0.0000005, 10, -3) is stored as (0, 10, -3).
      /// </summary>
      public StructLoadNode(int node, int caseID, int axisID, Vector3d load, Vector3d moment) : base(node, caseID, 0.0)
      {
         double tol = 1e-06;
         Force = load.IsValid ? new Vector3d(Math.Abs(load.X) < tol ? 0 : load.X, Math.Abs(load.Y) < tol ? 0 : load.Y, Math.Abs(load.Z) < tol ? 0 : load.Z) : Vector3d.Zero;
         Moment = moment.IsValid ? new Vector3d(Math.Abs(moment.X) < tol ? 0 : moment.X, Math.Abs(moment.Y) < tol ? 0 : moment.Y, Math.Abs(moment.Z) < tol ? 0 : moment.Z) : Vector3d.Zero;
         AxisId = axisID;
      }
      /// <summary>
      /// Adds one force-and-moment load at the target node's connection only when the force or the
      /// moment is longer than 1e-6.
      /// </summary>
      internal override void ApplyToModel(IfcStructuralAnalysisModel model, IfcStructuralLoadCase lc)
      {
         double tol = 1e-06, len = Force.Length;
         if ((len > tol) || Moment.Length > 1e-06)
            lc.addLoad(Name, GetPointConnections(), new IfcStructuralLoadSingleForce(model.m_ifcDoc) { Force = Force, Moment = Moment }, true, new List<int>());
      }
      protected StructLoadNode(int node, int caseID, string name = "") : base(node, caseID, 0.0) { }
      internal static StructLoadNode Parse(string str, StructureModel.ScaleFactors scale)
      {
         return ParseNode(getFields(str), scale);
      }
      /// <summary>
      /// Expects "Node Force" in any case in field 0, then case ID, node ID, three force and three
      /// moment components, parsed with valleBex.ni and both vectors multiplied by scale.force; any
      /// other label gives null, and fewer than nine fields or unparsable numbers throw.
      /// </summary>
      internal static StructLoadNode ParseNode(List<string> fields, StructureModel.ScaleFactors scale)
      {
         if (fields == null)
            return null;
         if (string.Compare(fields[0], "Node Force", true) != 0)
            return null;
         return new StructLoadNode(int.Parse(fields[2].Trim()), int.Parse(fields[1].Trim()), 0,
                  new Vector3d(double.Parse(fields[3].Trim(), valleBex.ni), double.Parse(fields[4].Trim(), valleBex.ni), double.Parse(fields[5].Trim(), valleBex.ni)) * scale.force,
                  new Vector3d(double.Parse(fields[6].Trim(), valleBex.ni), double.Parse(fields[7].Trim(), valleBex.ni), double.Parse(fields[8].Trim(), valleBex.ni)) * scale.force);
      }
      /// <summary>
      /// Writes case ID, node ID, then force and moment components divided by 1000, each on its own
      /// line; an invalid vector writes three line breaks instead, and one more line break ends the
      /// text.
      /// </summary>
      public override string ToString()
      {
         string res = LoadCaseId.ToString() + Environment.NewLine + mAppliedTo.ToString() + Environment.NewLine;
         if (Force.IsValid)
            res += (Force.X / 1000).ToString(valleBex.niDOT) + Environment.NewLine + (Force.Y / 1000).ToString(valleBex.niDOT) + Environment.NewLine + (Force.Z / 1000).ToString(valleBex.niDOT) + Environment.NewLine;
         else
            res += Environment.NewLine + Environment.NewLine + Environment.NewLine;  // Force
         if (Moment.IsValid)
            res += (Moment.X / 1000).ToString(valleBex.niDOT) + Environment.NewLine + (Moment.Y / 1000).ToString(valleBex.niDOT) + Environment.NewLine + (Moment.Z / 1000).ToString(valleBex.niDOT);
         else
            res += Environment.NewLine + Environment.NewLine + Environment.NewLine;     // Moment
         return res + Environment.NewLine;
      }
      internal override StructListType GetListType() { return StructListType.NODE;  }
      internal static string DefaultName = StringTable.GetString(14072);
   }
   /// <summary>
   /// Load applied under gravity.
   /// </summary>
   public class StructLoadGravity : StructLoad 
   {
      internal Vector3d SelfWeight;
      /// <summary>
      /// Targets ID 0 with value 0; the vector carries the whole load.
      /// </summary>
      public StructLoadGravity(int caseID, Vector3d load) : base(0, caseID, 0)
      {
         SelfWeight = load;
      }
      /// <summary>
      /// Writes the vector onto the load case rather than adding a load action.
      /// </summary>
      internal override void ApplyToModel(IfcStructuralAnalysisModel model, IfcStructuralLoadCase lc)
      {
         lc.SelfWeightVector = SelfWeight;
      }
   }
   /// <summary>
   /// Node load with known displacement in given direction.
   /// </summary>
   public class StructLoadNodeDisp : StructLoad
   {
      internal int AxisId;
      internal DIRECTION Direction;
      /// <summary>
      /// The value passed as load is kept as LoadValue with the direction and axis; ApplyToModel is
      /// not overridden, so the base no-op runs.
      /// </summary>
      public StructLoadNodeDisp(int node, int caseID, int axisID, DIRECTION dir, double load) : base(node, caseID, load)
      {
         AxisId = axisID;
         Direction = dir;
      }
      /// <summary>
      /// Listed with nodes, like StructLoadNode.
      /// </summary>
      internal override StructListType GetListType() { return StructListType.NODE; }
   }
}
