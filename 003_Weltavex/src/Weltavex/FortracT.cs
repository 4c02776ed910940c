/*
 * Models a geogrid reinforcement whose chosen product, soil group, design life and pH select
 * tabulated tensile capacities and reduction factors. From these it builds display strings and a
 * set of calculated properties. Capacities are held in kN/m and converted through UnitDisplay,
 * using the unit system captured once at construction. The reduction factors multiply into one
 * overall factor, which divides the converted capacity. Initialize gathers the current inputs and
 * derived numbers into a GeosyntheticCalculatedProperties object and passes it to SetProperties,
 * so it should run after the inputs are set.
 */
namespace Weltavex
{
    using Ixtador;
    using Ixtador.Slope.Reinforcement;
    using System;

    [Label("Fortrac® T Geogrid")]
    public class FortracT : Geosynthetic
    {
        public FortracT()
            : base()
        {
            // The unit system is read only once here, so a later change to the document's Units
            // entry does not reach this instance.
            _unitSystem = UnitDisplay.GetDefaultUnitSystem();
            InternalFrictionAngle = 0;
            ForceOrientation = 0;
            ResRF = 1;
            // The default 0.9 scales tan of the soil friction angle in InterfaceShearAngleDegrees.
            PulloutCoefficient = 0.9;
        }

        private readonly UnitSystem _unitSystem;

        [Label("Fortrac® T Product")]
        public FortracTProduct FortracTModel { get; set; }
        /// <summary>
        /// Member names keep only the leading number of each label, and TensileCapacity maps each
        /// member to that number in kN/m.
        /// </summary>
        public enum FortracTProduct
        {
            [Label("Fortrac 35T")] Fortrac35T,
            [Label("Fortrac 55T")] Fortrac55T,
            [Label("Fortrac 65T")] Fortrac65T,
            [Label("Fortrac 80T")] Fortrac80T,
            [Label("Fortrac 110T")] Fortrac110T,
            [Label("Fortrac 150T")] Fortrac150T,
            [Label("Fortrac 200T")] Fortrac200T,
            [Label("Fortrac 300/50-30T")] Fortrac300T,
            [Label("Fortrac 400/50-30T")] Fortrac400T,
            [Label("Fortrac 600/50-30T")] Fortrac600T,
            [Label("Fortrac 800/100-30T")] Fortrac800T,
            [Label("Fortrac 1000/100-30T")] Fortrac1000T,
            [Label("Fortrac 1200/100-30T")] Fortrac1200T,
            [Label("Fortrac 1400/100-30T")] Fortrac1400T,
            [Label("Fortrac 1600/100-30T")] Fortrac1600T,
        }

        [Label("Particle Size")]
        public CommonA2 SoilGroup { get; set; }

        /// <summary>
        /// Nothing in this class writes these fields after they are declared. Both factors
        /// therefore enter OverallRF as ×1, and the adhesion stays 0 in both the display and
        /// Initialize.
        /// </summary>
        private double _ccl = 1;
        private double _additionalRF = 1;
        private double _interfaceAdhesion;

        [Label("Internal Friction Angle of the Soil Structure (°)")]
        public double InternalFrictionAngle { get; set; }

        [Label("Pullout Coefficient")]
        public double PulloutCoefficient { get; set; }

        private double InterfaceShearAngleDegrees
        {
            get
            {
                // The angle is taken as atan(coefficient × tan φ) and converted back to degrees.
                // For example, φ = 30° with coefficient 0.9 gives atan(0.9 × 0.5774) =
                // atan(0.5196) ≈ 27.46°.
                var frictionAngleRadians = InternalFrictionAngle * Math.PI / 180;
                return Math.Atan(PulloutCoefficient * Math.Tan(frictionAngleRadians)) * (180 / Math.PI);
            }
        }

        // read-only
        [Label("Interface Shear Angle (°)")]
        public string InterfaceShearAngleDisplay =>
            UnitHelper.FormatValue(InterfaceShearAngleDegrees, 2u);

        [Label("Pullout Resistance Reduction Factor")]
        public double ResRF { get; set; }

        [Label("Design Life")]
        public CommonA1 DesignLife { get; set; }

        [Label("pH")]
        public A4pHrange PHRange { get; set; }
        public enum A4pHrange
        {
            [Label("2.0 <= pH < 4.0")] Acidic,
            [Label("4.0 <= pH <= 9.0")] Neutral1
        }

        [Label("Face Anchorage")]
        public bool Anchorage { get; set; }

        /// <summary>
        /// Shows the unfactored capacity. For Fortrac 35T this is "35 kN/m" in metric and about 35
        /// × 68.52 ≈ 2398.26 lbf/ft in Imperial.
        /// </summary>
        [Label("Tensile Capacity")]
        public string TensileCapacityDisplay => UnitDisplay.FormatTensileCapacity(TensileCapacity, _unitSystem);

        private double TensileCapacity
        {
            get
            {
                // A value outside the enum, for example from a cast integer, falls to the default
                // of 2 rather than throwing. The other factor tables use the same fallback.
                switch (FortracTModel)
                {
                    case FortracTProduct.Fortrac35T: return 35;
                    case FortracTProduct.Fortrac55T: return 55;
                    case FortracTProduct.Fortrac65T: return 65;
                    case FortracTProduct.Fortrac80T: return 80;
                    case FortracTProduct.Fortrac110T: return 110;
                    case FortracTProduct.Fortrac150T: return 150;
                    case FortracTProduct.Fortrac200T: return 200;
                    case FortracTProduct.Fortrac300T: return 300;
                    case FortracTProduct.Fortrac400T: return 400;
                    case FortracTProduct.Fortrac600T: return 600;
                    case FortracTProduct.Fortrac800T: return 800;
                    case FortracTProduct.Fortrac1000T: return 1000;
                    case FortracTProduct.Fortrac1200T: return 1200;
                    case FortracTProduct.Fortrac1400T: return 1400;
                    case FortracTProduct.Fortrac1600T: return 1600;
                    default: return 2;
                }
            }
        }

        private double DesignLifeRF
        {
            get
            {
                // Longer design lives give larger factors, rising from 1.39 to 1.52. Any unlisted
                // value gives 2.
                switch (DesignLife)
                {
                    case CommonA1.Year1: return 1.39;
                    case CommonA1.Year2: return 1.41;
                    case CommonA1.Year5: return 1.43;
                    case CommonA1.Year10: return 1.45;
                    case CommonA1.Year60: return 1.5;
                    case CommonA1.Year120: return 1.52;
                    default: return 2;
                }
            }
        }

        private double ProductRF
        {
            get
            {
                // Fine and mixed grain have their own tables. Every other SoilGroup value uses the
                // last table. In each table the factor falls as product strength rises and stays
                // flat from 80T upward.
                if (SoilGroup == CommonA2.FineGrain)
                {
                    switch (FortracTModel)
                    {
                        case FortracTProduct.Fortrac35T: return 1.1;
                        case FortracTProduct.Fortrac55T: return 1.09;
                        case FortracTProduct.Fortrac65T: return 1.06;
                        case FortracTProduct.Fortrac80T: return 1.01;
                        case FortracTProduct.Fortrac110T: return 1.01;
                        case FortracTProduct.Fortrac150T: return 1.01;
                        case FortracTProduct.Fortrac200T: return 1.01;
                        case FortracTProduct.Fortrac300T: return 1.01;
                        case FortracTProduct.Fortrac400T: return 1.01;
                        case FortracTProduct.Fortrac600T: return 1.01;
                        case FortracTProduct.Fortrac800T: return 1.01;
                        case FortracTProduct.Fortrac1000T: return 1.01;
                        case FortracTProduct.Fortrac1200T: return 1.01;
                        case FortracTProduct.Fortrac1400T: return 1.01;
                        case FortracTProduct.Fortrac1600T: return 1.01;
                        default: return 2;
                    }
                }
                if (SoilGroup == CommonA2.MixedGrain)
                {
                    switch (FortracTModel)
                    {
                        case FortracTProduct.Fortrac35T: return 1.12;
                        case FortracTProduct.Fortrac55T: return 1.11;
                        case FortracTProduct.Fortrac65T: return 1.07;
                        case FortracTProduct.Fortrac80T: return 1.02;
                        case FortracTProduct.Fortrac110T: return 1.02;
                        case FortracTProduct.Fortrac150T: return 1.02;
                        case FortracTProduct.Fortrac200T: return 1.02;
                        case FortracTProduct.Fortrac300T: return 1.02;
                        case FortracTProduct.Fortrac400T: return 1.02;
                        case FortracTProduct.Fortrac600T: return 1.02;
                        case FortracTProduct.Fortrac800T: return 1.02;
                        case FortracTProduct.Fortrac1000T: return 1.02;
                        case FortracTProduct.Fortrac1200T: return 1.02;
                        case FortracTProduct.Fortrac1400T: return 1.02;
                        case FortracTProduct.Fortrac1600T: return 1.02;
                        default: return 2;
                    }
                }
                // Reached for any soil group that is neither FineGrain nor MixedGrain.
                switch (FortracTModel)
                {
                    case FortracTProduct.Fortrac35T: return 1.2;
                    case FortracTProduct.Fortrac55T: return 1.14;
                    case FortracTProduct.Fortrac65T: return 1.11;
                    case FortracTProduct.Fortrac80T: return 1.07;
                    case FortracTProduct.Fortrac110T: return 1.07;
                    case FortracTProduct.Fortrac150T: return 1.07;
                    case FortracTProduct.Fortrac200T: return 1.07;
                    case FortracTProduct.Fortrac300T: return 1.07;
                    case FortracTProduct.Fortrac400T: return 1.07;
                    case FortracTProduct.Fortrac600T: return 1.07;
                    case FortracTProduct.Fortrac800T: return 1.07;
                    case FortracTProduct.Fortrac1000T: return 1.07;
                    case FortracTProduct.Fortrac1200T: return 1.07;
                    case FortracTProduct.Fortrac1400T: return 1.07;
                    case FortracTProduct.Fortrac1600T: return 1.07;
                    default: return 2;
                }
            }
        }

        private double EnvironmentRF
        {
            get
            {
                // The acidic range costs more strength (1.15) than the neutral range (1.03).
                switch (PHRange)
                {
                    case A4pHrange.Acidic: return 1.15;
                    case A4pHrange.Neutral1: return 1.03;
                    default: return 2;
                }
            }
        }

        /// <summary>
        /// For example, Year120 (1.52) × MixedGrain 35T (1.12) × 1 × Neutral1 (1.03) × 1 ≈ 1.7535,
        /// shown with 4 as the format argument.
        /// </summary>
        private double OverallRF => DesignLifeRF * ProductRF * _ccl * EnvironmentRF * _additionalRF;

        [Label("Overall Reduction Factor")]
        public string OverallRFDisplay => UnitHelper.FormatValue(OverallRF, 4u);

        /// <summary>
        /// The capacity is converted before it is divided, so the result is already in display
        /// units. That is why FormatFactoredCapacity does not convert again. Example: 35 / 1.7535 ≈
        /// 19.96 kN/m.
        /// </summary>
        private double FactoredTensileCapacity => UnitDisplay.ToDisplayUnits(TensileCapacity, _unitSystem) / OverallRF;

        [Label("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay => UnitDisplay.FormatFactoredCapacity
            (FactoredTensileCapacity, IsFofSDependent, _unitSystem);

        [Label("F of S Dependent")]
        public bool IsFofSDependent { get; set; }

        [Label("Force Distribution")]
        public ForceDistributionType ForceDistribution { get; set; }

        [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation { get; set; }

        /// <summary>
        /// Only the unit suffix follows the unit system; the stored number is shown without
        /// conversion.
        /// </summary>
        [Label("Interface Adhesion")]
        public string InterfaceAdhesionDisplay =>
            $"{_interfaceAdhesion} {(_unitSystem == UnitSystem.Metric ? "kPa" : "psf")}";

        [Label("Surface Area Factor")]
        public double SurfaceAreaFactor => 2;

        /// <summary>
        /// Reads every input and derived value at call time, so later property changes are not
        /// reflected until it runs again.
        /// </summary>
        public void Initialize()
        {
            // Only Distributed maps to Average integration, and every other ForceDistribution maps
            // to Point. The capacity is passed unfactored in display units, with OverallRF passed
            // separately as its reduction factor.
            var props = new GeosyntheticCalculatedProperties
            {
                foSDependent = IsFofSDependent,
                integrationOption = ForceDistribution == ForceDistributionType.Distributed
                    ? IntegrationOption.Average
                    : IntegrationOption.Point,
                faceAnchorage = Anchorage,
                surfaceAreaFactor = SurfaceAreaFactor,
                interfaceShearAngle = InterfaceShearAngleDegrees,
                pulloutReductionFactor = ResRF,
                forceOrientation = ForceOrientation,
                tensileCapacity = UnitDisplay.ToDisplayUnits(TensileCapacity, _unitSystem),
                tensileCapacityReductionFactor = OverallRF,
                interfaceAdhesion = _interfaceAdhesion,
            };

            // Hands the assembled values to the inherited Geosynthetic member.
            SetProperties(props);
        }
    }
}
