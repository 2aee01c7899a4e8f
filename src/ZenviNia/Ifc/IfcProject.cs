/*
 * Reads an IFC structural analysis model into the solver model in the order of its dependencies:
 * materials, nodes, members and areas, load groups, then actions. Each stage records new ids in a
 * dictionary keyed by the IFC object (materialIds, nodeIds, memberIds, caseIds), and later stages
 * look their references up there, so the loops cannot be reordered. IsRigid and Stiffness read the
 * boundary condition values that set each node's restraints and springs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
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
        /// with their self weight, and groups of factored groups become combinations; actions
        /// become node, member and plate loads.
        /// </summary>
        internal void extractStructureAnalysis(StructureAnalysisModel model, IfcStructuralAnalysisModel.ConvertFromIfcOptions options)
        {
            // With no root element, or no analysis model under it, nothing is added.
            IfcStructuralAnalysisModel analysisModel = mRootElement == null ? null : mRootElement.FindStructAnalysisModel(false);
            if (analysisModel == null)
                return;
            Dictionary<IfcMaterial, int> materialIds = new Dictionary<IfcMaterial, int>();
            // Every IfcMaterial in the whole database gets its own material and id, even when
            // another has the same name or no member uses it.
            foreach (IfcMaterial material in mDatabase.OfType<IfcMaterial>())
            {
                StructMaterial m = new StructMaterial(model.Collections.Materials.NextId(1), material.Name);
                model.Collections.Materials.Add(m);
                materialIds[material] = m.mID;
            }
            Dictionary<IfcStructuralPointConnection, int> nodeIds = new Dictionary<IfcStructuralPointConnection, int>();
            // loID is passed by ref to every FindOrAddNode call, for connections and area corners
            // alike, so any advance it makes carries over between both loops.
            int loID = model.Collections.Nodes.NextId(1);
            bool added = false;
            foreach (IfcStructuralPointConnection connection in analysisModel.Items<IfcStructuralPointConnection>())
            {
                // nodeIds maps the connection to the id of the node returned, whether that node
                // was found or added; added is not read afterward.
                StructNode node = model.Collections.FindOrAddNode(connection.Vertex.Location, ref loID, out added);
                IfcBoundaryNodeCondition bnc = connection.AppliedCondition;
                // Without an applied condition the node's restraint and support are left
                // untouched.
                if (bnc != null)
                {
                    // A freedom is fixed only when its value holds a true bool, while Stiffness
                    // gives a spring only from a nested measure. A fixed freedom therefore never
                    // also gets a nonzero spring.
                    node.Restraint = new StructNodeRestraint(IsRigid(bnc.mTranslationalStiffnessX), IsRigid(bnc.mTranslationalStiffnessY), IsRigid(bnc.mTranslationalStiffnessZ),
                        IsRigid(bnc.mRotationalStiffnessX), IsRigid(bnc.mRotationalStiffnessY), IsRigid(bnc.mRotationalStiffnessZ));
                    node.Support = new StructNodeSupport(Stiffness(bnc.mTranslationalStiffnessX), Stiffness(bnc.mTranslationalStiffnessY), Stiffness(bnc.mTranslationalStiffnessZ),
                        Stiffness(bnc.mRotationalStiffnessX), Stiffness(bnc.mRotationalStiffnessY), Stiffness(bnc.mRotationalStiffnessZ));
                }
                nodeIds[connection] = node.mID;
            }
            Dictionary<IfcProfileDef, int> sectionIds = new Dictionary<IfcProfileDef, int>();
            Dictionary<IfcStructuralItem, int> memberIds = new Dictionary<IfcStructuralItem, int>();
            foreach (IfcStructuralCurveMember curveMember in analysisModel.Items<IfcStructuralCurveMember>())
            {
                // A member with no material gets index 0; otherwise the lookup relies on the first
                // loop having recorded every material in the database.
                int mat = curveMember.Material == null ? 0 : materialIds[curveMember.Material], sec = 0;
                // Sections are shared per profile object. The first member with a profile creates
                // the section with its own material, and later members reuse it, so three members
                // on one profile give one section. With no profile, sec stays 0.
                if (curveMember.Profile != null && !sectionIds.TryGetValue(curveMember.Profile, out sec))
                {
                    SGSect section = new SGSect(model.Collections.Sections.NextSectionId(1), curveMember.Profile.ProfileName) { mMatIndex = mat };
                    model.Collections.Sections.Add(section);
                    sectionIds[curveMember.Profile] = sec = section.mID;
                }
                // Start and End must be connections recorded by the node loop, or the lookup
                // throws.
                Member member = new Member(model.Collections.Members.NextId(1), sec, nodeIds[curveMember.Start], nodeIds[curveMember.End]) { mMatIndex = mat };
                model.Collections.AddMember(member);
                memberIds[curveMember] = member.mID;
            }
            foreach (IfcStructuralSurfaceMember surfaceMember in analysisModel.Items<IfcStructuralSurfaceMember>())
            {
                // Area corners come from the face boundary points, found or added as nodes by
                // location instead of through the connection dictionary.
                int[] nodes = surfaceMember.Face.Bound.Select(x => model.Collections.FindOrAddNode(x.Location, ref loID, out added).mID).ToArray();
                int mat = surfaceMember.Material == null ? 0 : materialIds[surfaceMember.Material];
                // A 2D property is reused only on the same material index and an exactly equal
                // thickness, so 0.2 and 0.2000001 make two properties.
                Struct2DProp prop = model.Collections.Props2D.FirstOrDefault(x => x.mMatIndex == mat && x.mThickness == surfaceMember.Thickness);
                if (prop == null)
                    model.Collections.Props2D.Add(prop = new Struct2DProp("", model.Collections.Materials[mat], surfaceMember.Thickness, false));
                AreaElement area = new AreaElement(model.Collections.AreaElements.NextId(1), prop, nodes) { mMatIndex = mat };
                model.Collections.AddArea(area);
                memberIds[surfaceMember] = area.mID;
            }
            // A combination is also written as a plain load case of its name and number (Description);
            // it takes that case's place.
            Dictionary<IfcStructuralLoadGroup, int> caseIds = new Dictionary<IfcStructuralLoadGroup, int>();
            // Groups are read in database order, so the sub-groups of a combination must come
            // before it for caseIds to find them.
            foreach (IfcStructuralLoadGroup group in mDatabase.OfType<IfcStructuralLoadGroup>().Where(x => x.Model == analysisModel))
            {
                IfcStructuralLoadCase loadCase = group as IfcStructuralLoadCase;
                // Only combinations search for a match, among all groups recorded so far. A case
                // ULS1 with description 101, followed by a combination ULS1 with description 101,
                // gives both the same id.
                IfcStructuralLoadGroup plain = loadCase != null ? null : caseIds.Keys.FirstOrDefault(x => x.Name == group.Name && x.Description == group.Description);
                // A new load case id is drawn for every load case and for any combination without
                // a match.
                int id = caseIds[group] = plain == null ? model.Collections.LoadCases.NextId(1) : caseIds[plain];
                // Combination members are mapped through caseIds, and Factors are passed on
                // unchanged.
                if (loadCase == null)
                    model.Collections.CaseCombinations.Add(new StructLoadCaseCombination(id, group.Name, group.LoadGroups.Select(x => caseIds[x]).ToList(), group.Factors));
                else
                {
                    // The case type comes from ActionSource.
                    model.Collections.LoadCases.Add(new StructLoadCase(id, loadCase.Name, StructLoadCase.ActionSourceToCaseType(loadCase.ActionSource), false));
                    // Self weight becomes a gravity load in the same case, built from the first
                    // three coefficients.
                    if (loadCase.SelfWeightCoefficients != null)
                        model.Collections.Loads.Add(new GravityLoad(id, new Rhino.Geometry.Vector3d(loadCase.SelfWeightCoefficients[0], loadCase.SelfWeightCoefficients[1], loadCase.SelfWeightCoefficients[2])));
                }
            }
            // Each action comes back as the load that writes it. A curve action off the global axes
            // holds its force turned to (X, -Z, Y), which is turned back; the member UDL writes its
            // local loads so, the member point load its global ones. The file holds no sub-load, so a
            // UDL takes 1, the components' default; a constant one spans the member (0 to 1).
            foreach (IfcStructuralAction action in mDatabase.OfType<IfcStructuralAction>().Where(x => caseIds.ContainsKey(x.LoadCase)))
            {
                // member starts at 0 and is set only by the TryGetValue in the curve branch.
                int lc = caseIds[action.LoadCase], member = 0;
                IfcStructuralLoadConfiguration configuration = action.AppliedLoad as IfcStructuralLoadConfiguration;
                // A configuration holds values at locations; the first value supplies the load
                // whose kind is tested, and for a varying UDL the second value gives the end
                // force.
                IfcStructuralLoad load = configuration == null ? action.AppliedLoad : configuration.Values[0];
                IfcStructuralLoadSingleForce force = load as IfcStructuralLoadSingleForce;
                IfcStructuralLoadLinearForce linear = load as IfcStructuralLoadLinearForce;
                IfcStructuralLoadTemperature temperature = load as IfcStructuralLoadTemperature;
                IfcStructuralLoadPlanarForce planar = load as IfcStructuralLoadPlanarForce;
                // Local unless GlobalAxes is set; a global action is projected or not according to
                // Projected.
                AxisReference axis = !action.GlobalAxes ? AxisReference.LOCAL : action.Projected ? AxisReference.GLOBAL_PROJECTED : AxisReference.GLOBAL;
                // Only for local axes: a force of (1, 2, 3) written as (1, -3, 2) turns back to
                // (1, 2, 3).
                Func<Vector3d, Vector3d> turn = v => action.GlobalAxes ? v : new Vector3d(v.X, v.Z, -v.Y);
                // Point and surface actions are tested first, and their lookups need a point
                // connection and a recorded area. Any other action that is not a curve action on a
                // recorded member is skipped. On a curve member, a linear force without a
                // configuration is constant, with the same force at both ends. With a
                // configuration it varies between Locations[0] and Locations[1]. A single force
                // with a configuration is a point load at Locations[0]. Without one, it reads back
                // as a prestress load from ForceX alone. A temperature load takes the constant
                // change and the Y and Z gradients. Any other kind adds nothing.
                if (action is IfcStructuralPointAction && force != null)
                    model.Collections.Loads.Add(new StructLoadNode(nodeIds[(IfcStructuralPointConnection)action.AssignedTo], lc, 0, force.Force, force.Moment));
                else if (action is IfcStructuralSurfaceAction && planar != null)
                    model.Collections.Loads.Add(new PlanarFaceLoad(lc, memberIds[action.AssignedTo], axis, planar.PlanarForce));
                else if (!(action is IfcStructuralCurveAction) || !memberIds.TryGetValue(action.AssignedTo, out member))
                    continue;
                else if (linear != null && configuration == null)
                    model.Collections.Loads.Add(new BeamUdlLoad(lc, member, 1, axis, true, 0, 1, turn(linear.LinearForce), turn(linear.LinearForce)));
                else if (linear != null)
                    model.Collections.Loads.Add(new BeamUdlLoad(lc, member, 1, axis, false, configuration.Locations[0], configuration.Locations[1], turn(linear.LinearForce), turn(((IfcStructuralLoadLinearForce)configuration.Values[1]).LinearForce)));
                else if (force != null && configuration != null)
                    model.Collections.Loads.Add(new BeamPointLoad(lc, member, action.GlobalAxes, false, configuration.Locations[0], turn(force.Force), force.Moment, new SGLoadBeamPointAttributes()));
                else if (force != null)
                    model.Collections.Loads.Add(new BeamPrestressLoad(member, lc, force.ForceX));
                else if (temperature != null)
                    model.Collections.Loads.Add(new TemperatureLoad(member, false, lc, temperature.DeltaTConstant, temperature.DeltaTY, temperature.DeltaTZ));
            }
        }
        /// <summary>
        /// Gives true only when the value boxes a true bool; null, false or a measure give false.
        /// </summary>
        static bool IsRigid(IfcValue select)
        {
            return select != null && select.Value is bool && (bool)select.Value;
        }
        /// <summary>
        /// A stiffness is read only from a nested IfcValue, whose Value is unboxed as a double; a
        /// null select or a non-measure value such as a bool gives 0.
        /// </summary>
        static double Stiffness(IfcValue select)
        {
            IfcValue measure = select == null ? null : select.Value as IfcValue;
            return measure == null ? 0 : (double)measure.Value;
        }
    }
}
