/*
 * Defines the base load, which ties a load case ID, one target ID and a scalar value together, a
 * directed base that adds a load vector, axis reference and projection flag, and a face load
 * subclass. Lookups of cases, nodes, elements and panels all go through the shared
 * ModelContext.mModel, so the referenced items must already be in it before these methods run.
 * Derived loads override ApplyToModel to turn themselves into IFC loads, using
 * GetPointConnections, GetCurveMembers or GetSurfaceMembers to find what they act on.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.StructLoads
{
   public class StructLoad : StructObj
   {
      public StructLoad() : base() { }
      protected StructLoad(int appliedToId, int caseID, double load) : base()
      {
         mAppliedTo = appliedToId;
         LoadCaseId = caseID;
         LoadValue = load;
      }
      /// <summary>
      /// Loads target elements unless a subclass overrides this; the node loads return NODE.
      /// </summary>
      internal virtual StructListType GetListType() { return StructListType.ELEMENT; }
      public int mAppliedTo;
      internal int Index;
      internal int LoadCaseId;
      public int CaseId { get { return LoadCaseId; } }
      public int ElementId { get { return mAppliedTo; } }
      public override string ToString()
      {
         return base.ToString() + "; " + mAppliedTo.ToString() + "; " + LoadCaseId.ToString() + "; " + LoadValue.ToString();
      }
      protected StructLoad(StructLoad sl) : base(sl)
      {
         mAppliedTo = sl.mAppliedTo;   LoadCaseId = sl.LoadCaseId;   LoadValue = sl.LoadValue;
      }
      public StructLoadCase getLoadCase()
      {
         return ModelContext.mModel.mLoadCases[LoadCaseId];
      }
      /// <summary>
      /// Scales the stored value without changing it: LoadValue 2.5 with factor 1000 returns 2500.
      /// </summary>
      public double getLoad(double scaleFactor = 1) { return LoadValue * scaleFactor; }
      public void SetLoad(double loadValue)
      {
         LoadValue = loadValue;
      }
      internal double LoadValue;
      public List<int> getIDs()
      {
         return new List<int>() { mAppliedTo };
      }
      /// <summary>
      /// Does nothing here, so a load type that does not override it adds nothing to the IFC case.
      /// </summary>
      internal virtual void ApplyToModel(IfcStructuralAnalysisModel model, IfcStructuralLoadCase lc)
      {
      }
      /// <summary>
      /// Only the single target ID is looked up; a null node is skipped, so the list can come back
      /// empty.
      /// </summary>
      internal List<IfcStructuralPointConnection> GetPointConnections()
      {
         List<int> ids = new List<int>() { mAppliedTo };
         List<IfcStructuralPointConnection> conns = new List<IfcStructuralPointConnection>(ids.Count);
         foreach (int id in ids)
         {
            StructNode node = ModelContext.mModel.mNodes[id];
            if (node != null)
               conns.Add(node.IfcConnection);
         }
         return conns;
      }
      internal List<IfcStructuralCurveMember> GetCurveMembers()
      {
         // Always one entry; it is null when the element's IFC object is not a curve member.
         return new List<IfcStructuralCurveMember>() { ModelContext.mModel.mElements[mAppliedTo].mIfcBeam as IfcStructuralCurveMember };
      }
      internal List<IfcStructuralSurfaceMember> GetSurfaceMembers()
      {
         return new List<IfcStructuralSurfaceMember>() { ModelContext.mModel.mPanels[mAppliedTo].mIfcPanel as IfcStructuralSurfaceMember };
      }
   }
   public abstract class StructLoadDist : StructLoad, IStructLoadDirected, IStructDistributedLoad
   {
      public AxisReference mAxisRef;
      internal int AxisIndex;
      public bool mProjected;
      internal Vector3d LoadVector;
      /// <summary>
      /// Matching ignores case: the table string gives GLOBAL_INCLINED, "Global projected" gives
      /// GLOBAL_PROJECTED, "Local" gives LOCAL, and any other text falls back to GLOBAL_INCLINED;
      /// ax is left unchanged.
      /// </summary>
      internal static AxisReference ParseAxisReference(string s, ref int ax)
      {
         if (string.Compare(s, StringTable.GetString(11811), true) == 0)
            return AxisReference.GLOBAL_INCLINED;
         if (string.Compare(s, "Global projected", true) == 0)
            return AxisReference.GLOBAL_PROJECTED;
         if (string.Compare(s, "Local", true) == 0)
            return AxisReference.LOCAL;
         return AxisReference.GLOBAL_INCLINED;
      }
      public StructLoadDist() : base() { }
      /// <summary>
      /// Copies vector, projection, axis reference and axis index.
      /// </summary>
      protected StructLoadDist(StructLoadDist ld) : base(ld)
      {
         LoadVector = ld.LoadVector;
         mProjected = ld.mProjected;
         mAxisRef = ld.mAxisRef;
         AxisIndex = ld.AxisIndex;
      }
      /// <summary>
      /// Chains to the private constructor, which passes 0 as the scalar value so the magnitude
      /// lives only in LoadVector.
      /// </summary>
      protected StructLoadDist(int appliedTo, int caseID, AxisReference axisref, bool projected, Vector3d load) : this(appliedTo, caseID, projected, load)
      {
         mAxisRef = axisref;
      }
      private StructLoadDist(int appliedTo, int caseID, bool projected, Vector3d load) : base(appliedTo, caseID, 0)
      {
         LoadVector = load;
         mProjected = projected;
      }
      public StructAxis StructAxis()
      {
         return (mAxisRef != AxisReference.GLOBAL) ? new StructAxis(0, "GLOBAL", STRUCTAXISTYPE.CART, Plane.WorldXY) : ModelContext.mModel.mAxes[AxisIndex];
      }
   }
   public class StructLoad2DFace : StructLoadDist
   {
      internal StructLoad2DFace() : base() { }
      internal StructLoad2DFace(int appliedTo, int caseID, AxisReference axisref, bool projected, Vector3d load) : base(appliedTo, caseID, axisref, projected, load) { }
      internal static StructLoad2DFace ParseFace(List<string> fields, StructureModel.ScaleFactors scale)
      {
         return null;
      }
   }
}
