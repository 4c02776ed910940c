/*
 * Models one reinforcement product for slope analysis as a Geosynthetic subclass, with shared
 * enums for the user-facing choices. The chosen product, fill soil and particle size feed lookup
 * properties that give nominal tensile capacity, pullout coefficient and a particle-size reduction
 * factor. Fixed damage and durability factors are multiplied in, and the derived values are
 * formatted for display in the unit system captured at construction. Initialize reads every
 * current input and derived value, packs them into a GeosyntheticCalculatedProperties object and
 * hands it to SetProperties, so all inputs must be set before it is called.
 */
using System;

using Ixtador;
using Ixtador.Slope.Reinforcement;

namespace Norrovan
{
    #region Common

    public enum CommonTemperature
    {
        [Label("20°C")]
        C20,
        [Label("30°C")]
        C30,
    }

    public enum CommonPHOption
    {
        [Label("4 < pH < 9")]
        PH4To9,
        [Label("9.1 < pH < 9.5")]
        PH91To95,
        [Label("9.6 < pH < 11")]
        PH96To11,
    }

    public enum CommonDesignLife
    {
        [Label("2 years")]
        Year2,
        [Label("60 years")]
        Year60,
        [Label("120 years")]
        Year120
    }

    public enum CommonSoil
    {
        Clay,
        Silt,
        Sand,
        Gravel
    }

    public enum CommonAnalysis
    {
        Static,
        Seismic
    }

    #endregion

    /// <summary>
    /// Initialize maps Distributed to IntegrationOption.Average and Concentrated to
    /// IntegrationOption.Point.
    /// </summary>
    public enum ForceDistributionType
    {
        Distributed,
        Concentrated
    }

    [Label("Terramesh Products")]
    public class Terramesh : Geosynthetic
    {
        #region TerrameshProperties

        public enum ParticleSizeType
        {
            [Label("<0.06 mm (Silts and Clays)")]
            SiltsClays,
            [Label("<2 mm (Sands)")]
            Sands,
            [Label("<9.5 mm (Sandy Gravels)")]
            SandyGravels,
            [Label("<38 mm (Coarse Gravels)")]
            CoarseGravels,
            [Label("<200 mm (Crushed Stones)")]
            CrushedStones
        };

        public enum TerrameshProduct
        {
            [Label("Terramesh System")]
            TerrameshSystem,
            [Label("Green Terramesh")]
            GreenTerramesh,
            [Label("Green Terramesh Light")]
            GreenTerrameshLight
        };

        /// <summary>
        /// Read once in the constructor; every later conversion and unit suffix uses this stored
        /// value.
        /// </summary>
        UnitSystem units;

        // Inputs

        TerrameshProduct faceProduct;
        /// <summary>
        /// Enum fields left unassigned start at their first member (Clay, SiltsClays,
        /// TerrameshSystem), so the lookups return defined values before any setter runs.
        /// </summary>
        CommonSoil fillMaterial;
        ParticleSizeType particleSize;
        double cphi;
        double pullRF;

        // Inputs

        bool isFofSdependent;
        ForceDistributionType forceDistribution;
        double forceOrientation;
        double interfaceAdhesion;

        /// <summary>
        /// Fixed factors multiplied into overallReductionFactor; only the particle-size factor
        /// varies with user input.
        /// </summary>
        double ResistanceReductionFactor = 1.0;
        double InstallationDamage = 1.0;
        double IrrepairableDamage = 1.05;
        double Durability = 1.04;

        // Initialization

        public Terramesh()
        {
            // Storing the unit system here means a later change made through UnitHelper does not
            // reach an instance that already exists.
            units = UnitHelper.GetUnitSystem();
            ForceOrientation = 0.0;
            ResRF = 1.0;
            InternalFrictionAngle = 0.0;
        }

        [Label("Terramesh Product")]
        public TerrameshProduct TerrameshModel
        {
            get { return faceProduct; }
            set { faceProduct = value; }
        }

        [Label("Fill Material")]
        public CommonSoil SoilType
        {
            get { return fillMaterial; }
            set { fillMaterial = value; }
        }

        [Label("Maximum Particle Size")]
        public ParticleSizeType ParticleSize
        {
            get { return particleSize; }
            set { particleSize = value; }
        }

        [Label("Internal Friction Angle of the Soil Structure (°)")]
        public double InternalFrictionAngle
        {
            get { return cphi; }
            set { cphi = value; }
        }

        [Label("Pullout Coefficient")]
        public double PulloutCoefficient
        {
            // The coefficient depends only on the fill material and scales the tangent of the soil
            // friction angle in calculatedInterfaceShearAngle.
            get
            {
                switch (SoilType)
                {
                    case CommonSoil.Clay: return 0.3;
                    case CommonSoil.Gravel: return 0.9;
                    case CommonSoil.Sand: return 0.65;
                    case CommonSoil.Silt: return 0.5;
                    default: return 2.0;
                }
            }
        }

        double calculatedInterfaceShearAngle
        {
            get
            {
                // Works in radians and returns degrees: phi 30° with Sand (0.65) gives atan(0.65 ×
                // 0.5774) = atan(0.3753) ≈ 20.57°, and the default friction angle of 0 gives 0°.
                var phi = InternalFrictionAngle * Math.PI / 180.0;
                return Math.Atan(PulloutCoefficient * Math.Tan(phi)) * 180.0 / Math.PI;
            }
        }

        [Label("Interface Shear Angle (°)")]
        public string InterfaceShearAngleDisplay { get { return UnitHelper.FormatValue(calculatedInterfaceShearAngle, 2); } }

        [Label("Pullout Resistance Reduction Factor")]
        public double ResRF
        {
            get { return pullRF; }
            set { pullRF = value; }
        }

        [Label("Face Anchorage")]
        public static bool Anchorage => true;

        [Label("Tensile Capacity")]
        public string TensileCapacityDisplay { get { return UnitHelper.FormatWithUnit(nominalTensileCapacity, units); } }

        /// <summary>
        /// Nominal value per product, passed through ConvertToUnitSystem before it is stored or
        /// divided.
        /// </summary>
        double nominalTensileCapacity
        {
            get
            {
                switch (TerrameshModel)
                {
                    case TerrameshProduct.TerrameshSystem: return 50.0;
                    case TerrameshProduct.GreenTerramesh: return 50.0;
                    case TerrameshProduct.GreenTerrameshLight: return 35.0;
                    default: return 2.0;
                }
            }
        }

        /// <summary>
        /// Coarser fill gives a larger factor and so a larger overall reduction; silts, clays and
        /// sands add none.
        /// </summary>
        double particleSizeReductionFactor
        {
            get
            {
                switch (ParticleSize)
                {
                    case ParticleSizeType.SiltsClays: return 1.0;
                    case ParticleSizeType.Sands: return 1.0;
                    case ParticleSizeType.SandyGravels: return 1.05;
                    case ParticleSizeType.CoarseGravels: return 1.15;
                    case ParticleSizeType.CrushedStones: return 1.22;
                    default: return 2.0;
                }
            }
        }

        double overallReductionFactor
        {
            get
            {
                // With Sands this is 1.0 × 1.0 × 1.05 × 1.0 × 1.04 = 1.092; with CrushedStones it
                // is 1.05 × 1.22 × 1.04 = 1.33224.
                return ResistanceReductionFactor * InstallationDamage * IrrepairableDamage *
                    particleSizeReductionFactor * Durability;
            }
        }

        [Label("Overall Reduction Factor")]
        public string OverallRFDisplay { get { return UnitHelper.FormatValue(overallReductionFactor, 4); } }

        double factoredTensileCapacity
        {
            // For GreenTerramesh on Sands this is the converted value of 50 divided by 1.092,
            // about 45.79 when the conversion leaves 50 unchanged.
            get { return UnitHelper.ConvertToUnitSystem(nominalTensileCapacity, units) / overallReductionFactor; }
        }

        [Label("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay
        {
            get
            {
                // IsFofSDependent is passed through so the formatter can mark the value according
                // to that setting.
                return UnitHelper.FormatFactoredWithUnit(factoredTensileCapacity, IsFofSDependent, units);
            }
        }

        #endregion

        #region GeosyntheticReinforcement Inputs

        [Label("F of S Dependent")]
        public bool IsFofSDependent
        {
            get { return isFofSdependent; }
            set { isFofSdependent = value; }
        }

        [Label("Force Distribution")]
        public ForceDistributionType ForceDistribution
        {
            get { return forceDistribution; }
            set { forceDistribution = value; }
        }

        [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation
        {
            get { return forceOrientation; }
            set { forceOrientation = value; }
        }

        /// <summary>
        /// Shows the stored number as it is, only adding a unit suffix chosen from the captured
        /// unit system; no conversion is applied.
        /// </summary>
        [Label("Interface Adhesion")]
        public string InterfaceAdhesionDisplay =>
            interfaceAdhesion + (units == UnitSystem.Metric ? " kPa" : " psf");

        [Label("Surface Area Factor")]
        public double SurfaceAreaFactor
        {
            get { return 2.0; }
        }

        /// <summary>
        /// Takes a snapshot of the current values, so any input changed afterwards needs another
        /// call to reach the base class.
        /// </summary>
        public void Initialize()
        {
            GeosyntheticCalculatedProperties data = new GeosyntheticCalculatedProperties();
            data.foSDependent = IsFofSDependent;
            data.integrationOption = ForceDistribution == ForceDistributionType.Distributed
                ? IntegrationOption.Average
                : IntegrationOption.Point;
            // The capacity is passed unfactored together with the reduction factor, not as
            // factoredTensileCapacity, so the reduction is applied once by whatever consumes these
            // properties.
            data.tensileCapacityReductionFactor = overallReductionFactor;
            data.tensileCapacity = UnitHelper.ConvertToUnitSystem(nominalTensileCapacity, units);
            data.surfaceAreaFactor = this.SurfaceAreaFactor;
            data.interfaceAdhesion = interfaceAdhesion;
            data.forceOrientation = ForceOrientation;
            data.pulloutReductionFactor = ResRF;
            data.faceAnchorage = Anchorage;
            // Passed in degrees, as computed from the current friction angle and fill material.
            data.interfaceShearAngle = calculatedInterfaceShearAngle;
            SetProperties(data);
        }

        #endregion
    }
}
