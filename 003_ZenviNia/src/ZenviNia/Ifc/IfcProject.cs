using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Ifc
{
    public partial class IfcProject
    {
        /// <summary>
        /// Adds the structural analysis model of the project's root element to model: connections
        /// become nodes (with their restraints and springs), curve members become members, surface
        /// members become area elements and load cases become load cases of the matching type.
        /// </summary>
        internal void extractStructureAnalysis(StructureAnalysisModel model, IfcStructuralAnalysisModel.ConvertFromIfcOptions options)
        {
            IfcStructuralAnalysisModel analysisModel = mRootElement == null ? null : mRootElement.FindStructAnalysisModel(false);
            if (analysisModel == null)
                return;
            Dictionary<IfcStructuralPointConnection, int> nodeIds = new Dictionary<IfcStructuralPointConnection, int>();
            int loID = model.Collections.Nodes.NextId(1);
            bool added = false;
            foreach (IfcStructuralPointConnection connection in analysisModel.Items<IfcStructuralPointConnection>())
            {
                StructNode node = model.Collections.FindOrAddNode(connection.Vertex.Location, ref loID, out added);
                IfcBoundaryNodeCondition bnc = connection.AppliedCondition;
                if (bnc != null)
                {
                    node.Restraint = new StructNodeRestraint(IsRigid(bnc.mTranslationalStiffnessX), IsRigid(bnc.mTranslationalStiffnessY), IsRigid(bnc.mTranslationalStiffnessZ),
                        IsRigid(bnc.mRotationalStiffnessX), IsRigid(bnc.mRotationalStiffnessY), IsRigid(bnc.mRotationalStiffnessZ));
                    node.Support = new StructNodeSupport(Stiffness(bnc.mTranslationalStiffnessX), Stiffness(bnc.mTranslationalStiffnessY), Stiffness(bnc.mTranslationalStiffnessZ),
                        Stiffness(bnc.mRotationalStiffnessX), Stiffness(bnc.mRotationalStiffnessY), Stiffness(bnc.mRotationalStiffnessZ));
                }
                nodeIds[connection] = node.mID;
            }
            foreach (IfcStructuralCurveMember curveMember in analysisModel.Items<IfcStructuralCurveMember>())
                model.Collections.AddMember(new Member(model.Collections.Members.NextId(1), 0, nodeIds[curveMember.Start], nodeIds[curveMember.End]));
            foreach (IfcStructuralSurfaceMember surfaceMember in analysisModel.Items<IfcStructuralSurfaceMember>())
            {
                int[] nodes = surfaceMember.Face.Bound.Select(x => model.Collections.FindOrAddNode(x.Location, ref loID, out added).mID).ToArray();
                model.Collections.AddArea(new AreaElement(model.Collections.AreaElements.NextId(1), null, nodes));
            }
            foreach (IfcStructuralLoadCase loadCase in mDatabase.OfType<IfcStructuralLoadCase>().Where(x => x.Model == analysisModel))
                model.Collections.LoadCases.Add(new StructLoadCase(model.Collections.LoadCases.NextId(1), loadCase.Name, StructLoadCase.ActionSourceToCaseType(loadCase.ActionSource), false));
        }
        static bool IsRigid(IfcValue select)
        {
            return select != null && select.Value is bool && (bool)select.Value;
        }
        static double Stiffness(IfcValue select)
        {
            IfcValue measure = select == null ? null : select.Value as IfcValue;
            return measure == null ? 0 : (double)measure.Value;
        }
    }
}
