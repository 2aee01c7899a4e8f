using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Ifc
{
    public partial class IfcProject
    {
        /// <summary>
        /// Adds the structural analysis model of the project's root element to model: materials by
        /// name, connections become nodes (with their restraints and springs), curve members become
        /// members with a section per profile, surface members become area elements with a 2D
        /// property per material and thickness, load cases become load cases of the matching type
        /// with their self weight and point actions, and groups of factored groups become
        /// combinations.
        /// </summary>
        internal void extractStructureAnalysis(StructureAnalysisModel model, IfcStructuralAnalysisModel.ConvertFromIfcOptions options)
        {
            IfcStructuralAnalysisModel analysisModel = mRootElement == null ? null : mRootElement.FindStructAnalysisModel(false);
            if (analysisModel == null)
                return;
            Dictionary<IfcMaterial, int> materialIds = new Dictionary<IfcMaterial, int>();
            foreach (IfcMaterial material in mDatabase.OfType<IfcMaterial>())
            {
                StructMaterial m = new StructMaterial(model.Collections.Materials.NextId(1), material.Name);
                model.Collections.Materials.Add(m);
                materialIds[material] = m.mID;
            }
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
            Dictionary<IfcProfileDef, int> sectionIds = new Dictionary<IfcProfileDef, int>();
            foreach (IfcStructuralCurveMember curveMember in analysisModel.Items<IfcStructuralCurveMember>())
            {
                int mat = curveMember.Material == null ? 0 : materialIds[curveMember.Material], sec = 0;
                if (curveMember.Profile != null && !sectionIds.TryGetValue(curveMember.Profile, out sec))
                {
                    SGSect section = new SGSect(model.Collections.Sections.NextSectionId(1), curveMember.Profile.ProfileName) { mMatIndex = mat };
                    model.Collections.Sections.Add(section);
                    sectionIds[curveMember.Profile] = sec = section.mID;
                }
                model.Collections.AddMember(new Member(model.Collections.Members.NextId(1), sec, nodeIds[curveMember.Start], nodeIds[curveMember.End]) { mMatIndex = mat });
            }
            foreach (IfcStructuralSurfaceMember surfaceMember in analysisModel.Items<IfcStructuralSurfaceMember>())
            {
                int[] nodes = surfaceMember.Face.Bound.Select(x => model.Collections.FindOrAddNode(x.Location, ref loID, out added).mID).ToArray();
                int mat = surfaceMember.Material == null ? 0 : materialIds[surfaceMember.Material];
                Struct2DProp prop = model.Collections.Props2D.FirstOrDefault(x => x.mMatIndex == mat && x.mThickness == surfaceMember.Thickness);
                if (prop == null)
                    model.Collections.Props2D.Add(prop = new Struct2DProp("", model.Collections.Materials[mat], surfaceMember.Thickness, false));
                model.Collections.AddArea(new AreaElement(model.Collections.AreaElements.NextId(1), prop, nodes) { mMatIndex = mat });
            }
            // A combination is also written as a plain load case of its name and number (Description);
            // it takes that case's place.
            Dictionary<IfcStructuralLoadGroup, int> caseIds = new Dictionary<IfcStructuralLoadGroup, int>();
            foreach (IfcStructuralLoadGroup group in mDatabase.OfType<IfcStructuralLoadGroup>().Where(x => x.Model == analysisModel))
            {
                IfcStructuralLoadCase loadCase = group as IfcStructuralLoadCase;
                IfcStructuralLoadGroup plain = loadCase != null ? null : caseIds.Keys.FirstOrDefault(x => x.Name == group.Name && x.Description == group.Description);
                int id = caseIds[group] = plain == null ? model.Collections.LoadCases.NextId(1) : caseIds[plain];
                if (loadCase == null)
                    model.Collections.CaseCombinations.Add(new StructLoadCaseCombination(id, group.Name, group.LoadGroups.Select(x => caseIds[x]).ToList(), group.Factors));
                else
                {
                    model.Collections.LoadCases.Add(new StructLoadCase(id, loadCase.Name, StructLoadCase.ActionSourceToCaseType(loadCase.ActionSource), false));
                    if (loadCase.SelfWeightCoefficients != null)
                        model.Collections.Loads.Add(new GravityLoad(id, new Rhino.Geometry.Vector3d(loadCase.SelfWeightCoefficients[0], loadCase.SelfWeightCoefficients[1], loadCase.SelfWeightCoefficients[2])));
                }
            }
            foreach (IfcStructuralPointAction action in mDatabase.OfType<IfcStructuralPointAction>().Where(x => x.AppliedLoad is IfcStructuralLoadSingleForce && caseIds.ContainsKey(x.LoadCase)))
            {
                IfcStructuralLoadSingleForce force = (IfcStructuralLoadSingleForce)action.AppliedLoad;
                model.Collections.Loads.Add(new StructLoadNode(nodeIds[(IfcStructuralPointConnection)action.AssignedTo], caseIds[action.LoadCase], 0, force.Force, force.Moment));
            }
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
