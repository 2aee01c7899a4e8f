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
            Assert.Equal(1000, torsion.LoadVector.X, 9);
        }

        [Fact]
        public void TwoWayTributaryAreasOfA2x2GridGiveTriangularLoadsOnEveryMember()
        {
            Host.Init();
            var model = new StructureAnalysisModel();
            for (int id = 1; id <= 9; id++)
                model.cModelSG.addNode(new StructNode(id, new Point3d(5 * ((id - 1) % 3), 5 * ((id - 1) / 3), 0)));
            for (int k = 0; k < 6; k++)
            {
                model.cModelSG.addMember(new Member(k + 1, 0, k / 2 * 3 + k % 2 + 1, k / 2 * 3 + k % 2 + 2));
                model.cModelSG.addMember(new Member(k + 7, 0, k + 1, k + 4));
            }
            List<IStructBeam> beams = model.Collections.Members.OfType<IStructBeam>().ToList();
            // What tribAreaLoadsTwoWay runs after its licence check, for 2 kPa downwards.
            List<BeamUdlLoad> loads = new SurfaceModeler(beams, model, false, true, true, 4).CreateTribLoads(2000, 1, -Vector3d.ZAxis, 0.0001).Cast<BeamUdlLoad>().ToList();
            // Each bay side rises to 2 kPa x 2.5 m at mid-span: members inside the grid carry two bays.
            Assert.Equal(new[] { 2, 2, 4, 4, 2, 2, 2, 4, 2, 2, 4, 2 }, Enumerable.Range(1, 12).Select(m => loads.Count(l => l.mAppliedTo == m)));
            Assert.All(loads, l => Assert.Equal(-5000, l.StartValue == 0 ? l.SecondaryVector.Z : l.LoadVector.Z, 6));
            Assert.Equal(-2000 * 100, loads.Sum(l => (l.LoadVector.Z + l.SecondaryVector.Z) / 2 * (l.EndValue - l.StartValue)), 6);
        }
    }
}
