using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.SpaceGass.Library;

namespace ZenviNia.Tests
{
    /// <summary> The built-in material, section and vehicle libraries, found where no SPACE GASS is installed. </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Text that the licensed components report as a message once their own lookup has run.
        /// </summary>
        static string Licence { get { return StringTable.GetString(31305) + ProductInfo.ProductName; } }

        static IList<string> Solve(GH_Component c, params object[] inputs)
        {
            Host.Init();
            // A fresh active model for each solve, so objects from earlier solves are not carried
            // over.
            valroLixUtil.ActiveModel = new StructureAnalysisModel();
            for (int i = 0; i < inputs.Length; i++)
                if (inputs[i] != null)
                    c.Params.Input[i].AddVolatileData(new GH_Path(0), 0, inputs[i]);
            c.ComputeData();
            // Errors come before warnings, so unknown[0] is the lookup error and unknown[1] the
            // licence message.
            return c.RuntimeMessages(GH_RuntimeMessageLevel.Error).Concat(c.RuntimeMessages(GH_RuntimeMessageLevel.Warning)).ToList();
        }

        [Fact]
        public void MaterialAndSectionComponentsFindBuiltInLibraryEntries()
        {
            Assert.Contains(Licence, Assert.Single(Solve(new drariVoMaterialStandard(), "Metric", "Steel")));
            IList<string> unknown = Solve(new drariVoMaterialStandard(), "Metric", "Brass");
            Assert.Equal("Cannot find material Name in Library, please check string input", unknown[0]);
            Assert.Contains(Licence, unknown[1]);

            drariVoSectionProfileStd s = new drariVoSectionProfileStd();
            Assert.Empty(Solve(s, "Metric", "Solid bars", "SR100x50"));
            Section section = ((GH_SGStandardProfile)s.Params.Output[0].VolatileData.AllData(true).Single()).Value;
            // For D = 100 and Bt = 50: A = 100 x 50 = 5000, Iyp = 50 x 100^3 / 12 = 4166666.7, Izp
            // = 100 x 50^3 / 12 = 1041666.7.
            Assert.Equal(new[] { 5000, 4166666.7, 1041666.7, 100, 50 }, new[] { section.SectionProperties.A, section.SectionProperties.Iyp, section.SectionProperties.Izp, section.Shapes[0].D, section.Shapes[0].Bt });
            Assert.Equal("Metric", section.Library);
            // With no group given, an unknown name yields only this message and no licence
            // message.
            Assert.Equal(new[] { "Cannot find Name within Section Library" }, Solve(new drariVoSectionProfileStd(), "Metric", null, "SR999"));
        }

        [Fact]
        public void LibraryVehicleFoundByNameCarriesItsWheelLoads()
        {
            Assert.Contains(Licence, Assert.Single(Solve(new drariVoLibraryVechicle(), (int)UserVehicle.SGVehicleRegionLibrary.UK, "Lorry")));
            SGVehicleLibraryVehicle lorry = UserVehicle.GetVehicleLibraries().Single(x => x.Name == "UK").Vehicles.Single(x => x.Name == "Lorry");
            UserVehicle uv = new UserVehicle(7, UserVehicle.SGVehicleRegionLibrary.UK, lorry);
            // One tab-separated row per wheel, each starting with vehicle number 7. The lorry's
            // four wheels sit at 0 and 4.5 along and at +/-0.9 across.
            Assert.Equal(new[] { "7\t0\t0.9\t0\t0\t-40\t0\t0\t0", "7\t0\t-0.9\t0\t0\t-40\t0\t0\t0", "7\t4.5\t0.9\t0\t0\t-60\t0\t0\t0", "7\t4.5\t-0.9\t0\t0\t-60\t0\t0\t0" },
                uv.getWheelLoads().Select(w => w.ToString()));
        }
    }
}
