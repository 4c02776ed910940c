using Ixtador.Slope.Reinforcement;
using Lanvizo;
using Norrovan;
using RenvaLia;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Weltavex;
using Xunit;

namespace Ixtador.Tests
{
    /// <summary>
    /// Each add-in class as the slope analysis host uses it: set its properties, read what it shows,
    /// Initialize() it and ask for its force. The document says [Units] = Metric.
    /// </summary>
    public class AddInTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file and returns its path, so the path exists before
        /// the constructor writes into it.
        /// </summary>
        private readonly string document = Path.GetTempFileName();

        public AddInTests()
        {
            File.WriteAllText(document, "<Document><Item Name=\"[Units]\" Value=\"Metric\"/></Document>");
            // Every add-in built in this test sees this file, with [Units] set to Metric, until
            // the test rewrites it or Dispose clears the variable.
            Environment.SetEnvironmentVariable("IXTADOR_DOCUMENT", document);
        }

        public void Dispose()
        {
            // Setting the variable to null removes it from the process, so a later test does not
            // point at a file that has been deleted.
            Environment.SetEnvironmentVariable("IXTADOR_DOCUMENT", null);
            File.Delete(document);
        }

        /// <summary>
        /// The number a shown value starts with.
        /// </summary>
        private static double Shown(string text)
        {
            // Only the text before the first space is parsed, so "110 kN/m" gives 110. A text with
            // no space is parsed whole. The current culture is used, so the decimal separator must
            // match the one the display strings use.
            return double.Parse(text.Split(' ')[0], CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The axial force across a slip surface 4 m along a horizontal reinforcement.
        /// </summary>
        private static Matrix Force(ReinfImpl reinforcement)
        {
            // The result is a 2x1 column holding the x and y parts of the force.
            var force = new Matrix(2, 1);
            // Row 0 is the slip surface's intersection (4, 0), row 1 is the begin point (0, 0) and
            // row 2 is the end point (10, 0). That leaves 4 m in front of the surface and 6 m
            // beyond it, and the base angle is 30 degrees.
            reinforcement.CalculateForce(force, new Matrix(new double[,] { { 4, 0 }, { 0, 0 }, { 10, 0 } }), 30);
            return force;
        }

        private static void AssertShowsAndCarries(ReinfImpl reinforcement, string tensileCapacity, double capacity, double overallRF)
        {
            // Through dynamic, the display properties and Initialize bind at run time to the
            // concrete add-in, not to ReinfImpl's static type.
            dynamic shown = reinforcement;
            // The precision 9 compares to nine decimal places, so rounding in the displayed text
            // must stay below that.
            Assert.Equal(capacity, Shown(shown.TensileCapacityDisplay), 9);
            Assert.StartsWith(tensileCapacity, (string)shown.TensileCapacityDisplay);
            Assert.Equal(overallRF, Shown(shown.OverallRFDisplay), 9);
            // For FortracT the factored capacity is 110 / (1.5 * 1.02 * 1.03) = 110 / 1.5759,
            // about 69.80.
            Assert.Equal(capacity / overallRF, Shown(shown.FactoredTensileCapacityDisplay), 9);
            // Initialize comes after all the display checks and before the force is asked for;
            // every test follows this order.
            shown.Initialize();
            // The whole factored capacity is expected along x, with no pullout limit lowering it.
            Assert.Equal(capacity / overallRF, Force(reinforcement)[0, 0], 9);
            // A zero y part means the force stays along the horizontal reinforcement rather than
            // turning toward the 30 degree base angle.
            Assert.Equal(0, Force(reinforcement)[1, 0], 9);
        }

        [Fact]
        public void FortracT()
        {
            var grid = new FortracT
            {
                FortracTModel = Weltavex.FortracT.FortracTProduct.Fortrac110T, SoilGroup = CommonA2.MixedGrain,
                DesignLife = CommonA1.Year60, PHRange = Weltavex.FortracT.A4pHrange.Neutral1, InternalFrictionAngle = 30,
            };
            // The overall reduction factor is the product 1.5 * 1.02 * 1.03 = 1.5759.
            AssertShowsAndCarries(grid, "110 kN/m", 110, 1.5 * 1.02 * 1.03);
        }

        [Fact]
        public void FortracMDT()
        {
            var grid = new FortracMDT
            {
                FortracMDTModel = Weltavex.FortracMDT.FortracMDTProduct.Fortrac80MDT, SoilGroup = Weltavex.FortracMDT.MDTSoilGroup.SandyGravel,
                DesignLife = Weltavex.FortracMDT.MDTDesignLife.Year10, InternalFrictionAngle = 30,
            };
            AssertShowsAndCarries(grid, "80 kN/m", 80, 1.36 * 1.18 * 1.03);
        }

        [Fact]
        public void FortracMDT_ISO()
        {
            var grid = new FortracMDT_ISO
            {
                FortracMDTModel = Weltavex.FortracMDT_ISO.FortracMDTProduct_ISO.Fortrac150MDT, SoilGroup = Weltavex.FortracMDT_ISO.MDTSoilGroup_ISO.CrushedGravel,
                DesignLife = Weltavex.FortracMDT_ISO.MDTDesignLife_ISO.Year120, PH = Weltavex.FortracMDT_ISO.MDTpHrange_ISO.Alkaline, InternalFrictionAngle = 30,
            };
            AssertShowsAndCarries(grid, "150 kN/m", 150, 1.40 * 1.14 * 1.26);
        }

        [Fact]
        public void Terramesh()
        {
            var grid = new Terramesh
            {
                TerrameshModel = Norrovan.Terramesh.TerrameshProduct.GreenTerrameshLight, SoilType = CommonSoil.Gravel,
                ParticleSize = Norrovan.Terramesh.ParticleSizeType.CoarseGravels, InternalFrictionAngle = 30,
            };
            // Only "35" is checked as a prefix, so the test fixes no unit text for this add-in.
            AssertShowsAndCarries(grid, "35", 35, 1.05 * 1.15 * 1.04);
        }

        [Fact]
        public void ParaGrid()
        {
            var grid = new ParaGrid
            {
                ParaGridModel = Norrovan.ParaGrid.ParaGridProduct.PG80, ParticleSize = Norrovan.ParaGrid.ParticleSizeType.ConcreteSand,
                Temperature = CommonTemperature.C30, DesignLife = Norrovan.ParaGrid.ParaGridDesignLife.Year120, PH = CommonPHOption.PH91To95,
                SoilType = CommonSoil.Sand, InternalFrictionAngle = 30,
            };
            AssertShowsAndCarries(grid, "80", 80, 1.43 * 1.17 * 1.02 * 1.05);
        }

        [Fact]
        public void ParaLink()
        {
            var grid = new ParaLink
            {
                ParaLinkModel = Norrovan.ParaLink.ParaLinkProduct.PL200, ParticleSize = Norrovan.ParaLink.ParticleSizeType.ConcreteSand,
                DesignLife = CommonDesignLife.Year60, PH = CommonPHOption.PH91To95, SoilType = CommonSoil.Silt, InternalFrictionAngle = 30,
            };
            AssertShowsAndCarries(grid, "201", 201, 1.37 * 1.03 * 1.02 * 1.02);
        }

        [Fact]
        public void ParaWeb()
        {
            var grid = new ParaWeb
            {
                ParaWebModel = Norrovan.ParaWeb.ParaWebProduct.PW50, Sheath = Norrovan.ParaWeb.SheathType.Sheath2S, HorizontalSpacing = 1.25,
                Analysis = CommonAnalysis.Seismic, DesignLife = CommonDesignLife.Year2, PH = CommonPHOption.PH96To11,
                ParticleSize = Norrovan.ParaWeb.ParticleSizeType.MistoGranular, InternalFrictionAngle = 30,
            };
            // The capacity 56.25 is expected to appear divided by the 1.25 horizontal spacing,
            // which gives 45. The overall factor is 1.01 * 1.05 = 1.0605.
            AssertShowsAndCarries(grid, "45", 56.25 / 1.25, 1.01 * 1.05);
        }

        [Fact]
        public void Miragrids()
        {
            var grid = new Miragrids
            {
                MiragridModel = RenvaLia.Miragrids.MiragridProduct.Miragrid10XT, SoilGroup = SoilType.SandGravel,
                DesignLifeDisplay = RenvaLia.Miragrids.DesignLife.year100, InternalFrictionAngle = 30,
            };
            // The shown capacity has a fractional part, so the prefix check also fixes how many
            // decimals are displayed.
            AssertShowsAndCarries(grid, "138.6421", 138.6421, 1.45 * 1.1 * 1.1);
            Assert.EndsWith(" kN/m", grid.InterfaceAdhesionDisplay);
        }

        [Fact]
        public void REGrid()
        {
            var grid = new REGrid
            {
                GridModel = Lanvizo.REGrid.REGridProduct.RE560, ParticleSize = Lanvizo.REGrid.ParticleSizeType.PS75mm,
                SoilTemp = Lanvizo.REGrid.Temperature.C10, InternalFrictionAngle = 30,
            };
            // The overall factor is 1.9313 * 1.15, about 2.221.
            AssertShowsAndCarries(grid, "88.7", 88.7, 1.9313 * 1.15);
        }

        [Fact]
        public void UXGrid()
        {
            var grid = new UXGrid
            {
                GridModel = Lanvizo.UXGrid.UXGridProduct.UX1800, DesignLife = Lanvizo.UXGrid.UXDesignLife.Year100,
                SoilType = Lanvizo.UXGrid.UXSoilType.SoilB, InternalFrictionAngle = 30,
            };
            // The overall factor is 2.73 * 1.10 = 3.003.
            AssertShowsAndCarries(grid, "210", 210, 2.73 * 1.10);
        }

        [Fact]
        public void ForceDistributionReachesTheLibraryAsAverageOrPoint()
        {
            // This is the private field of ReinfImpl that holds the object Initialize creates; a
            // rename would make GetField return null and the test fail.
            FieldInfo impl = typeof(ReinfImpl).GetField("impl", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (Type type in new[] { typeof(FortracT), typeof(FortracMDT), typeof(FortracMDT_ISO), typeof(Terramesh), typeof(ParaGrid),
                typeof(ParaLink), typeof(ParaWeb), typeof(Miragrids), typeof(REGrid), typeof(UXGrid) })
            {
                foreach (string distribution in new[] { "Distributed", "Concentrated" })
                {
                    // Each run gets a fresh instance, so the Distributed setting cannot carry over
                    // into the Concentrated run.
                    dynamic grid = Activator.CreateInstance(type);
                    grid.InternalFrictionAngle = 30;
                    PropertyInfo property = type.GetProperty("ForceDistribution");
                    // Each add-in has its own ForceDistribution enum type, so the value is parsed
                    // by name into the property's own type.
                    property.SetValue(grid, Enum.Parse(property.PropertyType, distribution));
                    grid.Initialize();
                    var created = (ixtador.mngsrv.impl.ReinforcementGeosyntheticCalculated)impl.GetValue(grid);
                    // The comparison groups as (distribution == "Distributed") == created.Average,
                    // so Distributed must give Average true and Concentrated must give it false.
                    Assert.True(distribution == "Distributed" == created.Average, $"{type.Name} {distribution}");
                }
            }
        }

        [Fact]
        public void UnitSystemComesFromTheDocument()
        {
            // This one is built while the document still says Metric. It is expected to keep kN/m
            // after the file is rewritten, so the test relies on units being fixed when each
            // object is made.
            var metric = new FortracT { FortracTModel = Weltavex.FortracT.FortracTProduct.Fortrac110T, InternalFrictionAngle = 30 };
            File.WriteAllText(document, "<Document><Item Name=\"[Units]\" Value=\"Imperial\"/></Document>");
            var imperial = new FortracT { FortracTModel = Weltavex.FortracT.FortracTProduct.Fortrac110T, InternalFrictionAngle = 30 };

            // 1 kN/m is 0.224809 lbf per 0.3048 m.
            double perFoot = 110 * 1e11 / 444822162 * 0.3048;
            // 110 kN/m works out to 110 * 224.809 * 0.3048, about 7537 lbf/ft.
            Assert.EndsWith(" kN/m", metric.TensileCapacityDisplay);
            Assert.EndsWith(" lbf/ft", imperial.TensileCapacityDisplay);
            Assert.Equal(perFoot, Shown(imperial.TensileCapacityDisplay), 9);
            // In the imperial system the interface adhesion is shown as a pressure in psf.
            Assert.EndsWith(" psf", imperial.InterfaceAdhesionDisplay);
            imperial.Initialize();
            metric.Initialize();
            // The two forces are expected to differ only by the unit factor, perFoot / 110, about
            // 68.52. So the same physical force comes back in each object's own units.
            Assert.Equal(perFoot / 110, Force(imperial)[0, 0] / Force(metric)[0, 0], 9);
        }
    }
}
