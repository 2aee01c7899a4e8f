using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
    /// <summary>
    /// Load jobs behind their licence checks: the loads the allocations build from what the components pass them.
    /// </summary>
    public class LoadTests
    {
        [Fact]
        public void TorsionInKilonewtonMetresPerMetreIsStoredInNewtonMetresPerMetre()
        {
            // drariVoLoadBeamTorsion divides the input by the unit factor; allocateLoadBeamTorsion stores it.
            double perUnit = Units.getMomentPerLengthUnitFactor(Units.MomentPerLength.kN_m);
            var torsion = new BeamUdlSubLoad(1, 1, true, 0, 1, 1 / perUnit, 1 / perUnit, new SGLoadAttributes());
            // An input of one kN·m/m must be stored as 1000 N·m/m.
            Assert.Equal(1000, torsion.LoadVector.X, 9);
        }

        [Fact]
        public void TwoWayTributaryAreasOfA2x2GridGiveTriangularLoadsOnEveryMember()
        {
            Host.Init();
            var model = new StructureAnalysisModel();
            // A 3 x 3 grid at 5 m spacing. For example, id 5 gives x = 5 x (4 % 3) = 5 and y = 5 x
            // (4 / 3) = 5.
            for (int id = 1; id <= 9; id++)
                model.cModelSG.addNode(new StructNode(id, new Point3d(5 * ((id - 1) % 3), 5 * ((id - 1) / 3), 0)));
            for (int k = 0; k < 6; k++)
            {
                // Members 1 to 6 run along x, two per row; for example, k = 3 joins nodes 5 and 6.
                // Members 7 to 12 run along y from node k + 1 to node k + 4.
                model.cModelSG.addMember(new Member(k + 1, 0, k / 2 * 3 + k % 2 + 1, k / 2 * 3 + k % 2 + 2));
                model.cModelSG.addMember(new Member(k + 7, 0, k + 1, k + 4));
            }
            List<IStructBeam> beams = model.Collections.Members.OfType<IStructBeam>().ToList();
            // What tribAreaLoadsTwoWay runs after its licence check, for 2 kPa downwards.
            List<BeamUdlLoad> loads = new SurfaceModeler(beams, model, false, true, true, 4).CreateTribLoads(2000, 1, -Vector3d.ZAxis, 0.0001).Cast<BeamUdlLoad>().ToList();
            // Each bay side rises to 2 kPa x 2.5 m at mid-span: members inside the grid carry two bays.
            Assert.Equal(new[] { 2, 2, 4, 4, 2, 2, 2, 4, 2, 2, 4, 2 }, Enumerable.Range(1, 12).Select(m => loads.Count(l => l.mAppliedTo == m)));
            // A load starting at the member end peaks at its far value, otherwise at its start.
            // Either way the peak is 2000 x 2.5 = 5000 N/m downward.
            Assert.All(loads, l => Assert.Equal(-5000, l.StartValue == 0 ? l.SecondaryVector.Z : l.LoadVector.Z, 6));
            // The trapezoid areas must add up to the pressure times the whole 10 m x 10 m grid:
            // 2000 x 100.
            Assert.Equal(-2000 * 100, loads.Sum(l => (l.LoadVector.Z + l.SecondaryVector.Z) / 2 * (l.EndValue - l.StartValue)), 6);
        }

        [Fact]
        public void TributaryLoadsOfTwoUnevenQuadsSumToTheirArea()
        {
            Host.Init();
            var model = new StructureAnalysisModel();
            var pts = new[] { new Point3d(0, 0, 0), new Point3d(12, 0, 0), new Point3d(11, 6, 0), new Point3d(0, 5, 0), new Point3d(20, 0.5, 0), new Point3d(18, 5.5, 0) };
            for (int i = 0; i < 6; i++)
                model.cModelSG.addNode(new StructNode(i + 1, pts[i]));
            // Member 2, from node 2 to node 3, is the edge shared by the two panels.
            int[][] ends = { new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 4 }, new[] { 4, 1 }, new[] { 2, 5 }, new[] { 5, 6 }, new[] { 6, 3 } };
            for (int i = 0; i < ends.Length; i++)
                model.cModelSG.addMember(new Member(i + 1, 0, ends[i][0], ends[i][1]));
            List<BeamUdlLoad> loads = new SurfaceModeler(model.Collections.Members.OfType<IStructBeam>().ToList(), model, false, true, true, 4).CreateTribLoads(1000, 1, -Vector3d.ZAxis, 0.0001).Cast<BeamUdlLoad>().ToList();
            // Shoelace areas of the two panels: 1000 N/m2 over 63.5 m2 and 41.25 m2.
            Assert.Equal(-1000 * (63.5 + 41.25), loads.Sum(l => (l.LoadVector.Z + l.SecondaryVector.Z) / 2 * (l.EndValue - l.StartValue)), 6);
        }

        [Fact]
        public void PlanarFaceLoadIsReadInTheFileForceAndLengthUnits()
        {
            string record = StringTable.GetString(10990) + ",3,7,A,0,0,-2.5";
            // A force factor of 1000 turns the file's -2.5 into -2500. Default scale factors leave
            // the value unchanged.
            Assert.Equal(-2500, PlanarFaceLoad.Parse(record, new StructureModel.ScaleFactors { modelToNewtonsFactor = 1000 }).LoadVector.Z, 9);
            Assert.Equal(-2.5, PlanarFaceLoad.Parse(record, new StructureModel.ScaleFactors()).LoadVector.Z, 9);
        }
    }
}
