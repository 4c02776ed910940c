/*
 * Models a geogrid reinforcement as a Geosynthetic whose editable inputs are product, soil group,
 * design life, pH range, friction angle, pullout coefficient and several flags. Private properties
 * recompute the raw tensile capacity and each reduction factor from these inputs on every read.
 * They multiply into OverallRF, which divides the unit-converted capacity. Display properties
 * format these results as text, using the unit system stored at construction. Initialize gathers
 * the current derived values into a GeosyntheticCalculatedProperties object and passes it to
 * SetProperties, so it has to be called after the inputs are set.
 */
using System;
using Ixtador;
using Ixtador.Slope;
using Ixtador.Slope.Reinforcement;

namespace Weltavex
{
    [Label("Fortrac\u00AE MDT Geogrids (ISO/TR 20432)")]
    public class FortracMDT_ISO : Geosynthetic
    {
        /// <summary>
        /// Read once in the constructor. Every display string and unit conversion in this class
        /// uses this stored value, so a later change to the default does not affect an existing
        /// instance.
        /// </summary>
        private UnitSystem _unitSystem;
        private double _interfaceAdhesion;
        /// <summary>
        /// Extra multiplier inside OverallRF; at 1.0 it leaves the product unchanged.
        /// </summary>
        private double _otherRF = 1.0;

        /// <summary>
        /// With InternalFrictionAngle at 0, the derived interface shear angle is also 0 until a
        /// friction angle is entered, because tan 0 is 0 whatever the pullout coefficient.
        /// </summary>
        public FortracMDT_ISO()
        {
            _unitSystem = UnitDisplay.GetDefaultUnitSystem();
            PulloutCoefficient = 0.9;
            InternalFrictionAngle = 0;
            ResRF = 1.0;
            ForceOrientation = 0; //Axial
        }

        /// <summary>
        /// TensileCapacity maps each member to the first number in its label, and
        /// InstallationDamageFactor uses the member to pick a row.
        /// </summary>
        public enum FortracMDTProduct_ISO
        {
            [Label("Fortrac 35 MDT")]
            Fortrac35MDT,
            [Label("Fortrac 55 MDT")]
            Fortrac55MDT,
            [Label("Fortrac 80 MDT")]
            Fortrac80MDT,
            [Label("Fortrac 110 MDT")]
            Fortrac110MDT,
            [Label("Fortrac 150 MDT")]
            Fortrac150MDT,
            [Label("Fortrac 200 MDT")]
            Fortrac200MDT,
            [Label("Fortrac R 300/50-30 MDT")]
            Fortrac300MDT,
            [Label("Fortrac R 400/50-30 MDT")]
            Fortrac400MDT,
            [Label("Fortrac R 600/50/30 MDT")]
            Fortrac600MDT,
            [Label("Fortrac R 800/100-30 MDT")]
            Fortrac800MDT,
            [Label("Fortrac R 1000/100-30 MDT")]
            Fortrac1000MDT
        }

        [Label("Fortrac® T Product")]
        public FortracMDTProduct_ISO FortracMDTModel { get; set; }

        /// <summary>
        /// Used only by InstallationDamageFactor to choose its table; no other factor depends on
        /// it.
        /// </summary>
        public enum MDTSoilGroup_ISO
        {
            [Label("Sand 0/2 mm")]
            Sand,
            [Label("Sandy Gravel 0/63 mm")]
            SandyGravel,
            [Label("Crushed Gravel 0/63 mm")]
            CrushedGravel
        }

        [Label("Particle Size")]
        public MDTSoilGroup_ISO SoilGroup { get; set; }

        [Label("Internal Friction Angle of the Soil Structure (\u00B0)")]
        public double InternalFrictionAngle { get; set; }

        [Label("Pullout Coefficient")]
        public double PulloutCoefficient { get; set; }

        /// <summary>
        /// Computes atan(PulloutCoefficient × tan φ), converting φ from degrees to radians for the
        /// trigonometry and the result back to degrees. For example, φ = 30° and a coefficient of
        /// 0.9 give atan(0.9 × 0.5774) = atan(0.5196) ≈ 27.46°.
        /// </summary>
        private double InterfaceShearAngle
        {
            get
            {
                double intFrictAngleRad = InternalFrictionAngle * Math.PI / 180;
                return (Math.Atan(PulloutCoefficient * Math.Tan(intFrictAngleRad))) * 180 / Math.PI;
            }
        }

        [Label("Interface Shear Angle (\u00B0)")]
        public string InterfaceShearAngleDisplay
        {
            get { return UnitHelper.FormatValue(InterfaceShearAngle, 2u); }
        }

        /// <summary>
        /// Starts at 1.0 and goes to Initialize as pulloutReductionFactor. It is not part of
        /// OverallRF, which reduces only the tensile capacity.
        /// </summary>
        [Label("Pullout Resistance Reduction Factor")]
        public double ResRF { get; set; }

        /// <summary>
        /// CreepReductionFactor and endL both switch on this value, and each has a case for all
        /// three members.
        /// </summary>
        public enum MDTDesignLife_ISO
        {
            [Label("10 years")]
            Year10,
            [Label("60 years")]
            Year60,
            [Label("120 years")]
            Year120
        }

        [Label("Design Life")]
        public MDTDesignLife_ISO DesignLife { get; set; }

        /// <summary>
        /// Feeds EnvironmentalFactor and decides whether endL uses its design-life table.
        /// </summary>
        public enum MDTpHrange_ISO
        {
            [Label("2 <= pH < 3")]
            Acidic,
            [Label("3<= pH <= 10")]
            Neutral,
            [Label("10 < pH <= 12.5")]
            Alkaline
        }

        [Label("pH")]
        public MDTpHrange_ISO PH { get; set; }

        /// <summary>
        /// Read only by Initialize, which passes it on as faceAnchorage.
        /// </summary>
        [Label("Face Anchorage")]
        public bool Anchorage { get; set; }

        [Label("Tensile Capacity")]
        public string TensileCapacityDisplay
        {
            get { return UnitDisplay.FormatTensileCapacity(TensileCapacity, _unitSystem); }
        }

        /// <summary>
        /// Raw value for each product, before unit conversion. TensileCapacityDisplay formats this
        /// raw number, while FactoredTensileCapacity and Initialize first pass it through
        /// UnitDisplay.ToDisplayUnits. Each declared product has a case, so the default branch is
        /// reached only by a value cast from outside the enum.
        /// </summary>
        private double TensileCapacity
        {
            get
            {
                switch (FortracMDTModel)
                {
                    case FortracMDTProduct_ISO.Fortrac35MDT:
                        return 35;
                    case FortracMDTProduct_ISO.Fortrac55MDT:
                        return 55;
                    case FortracMDTProduct_ISO.Fortrac80MDT:
                        return 80;
                    case FortracMDTProduct_ISO.Fortrac110MDT:
                        return 110;
                    case FortracMDTProduct_ISO.Fortrac150MDT:
                        return 150;
                    case FortracMDTProduct_ISO.Fortrac200MDT:
                        return 200;
                    case FortracMDTProduct_ISO.Fortrac300MDT:
                        return 300;
                    case FortracMDTProduct_ISO.Fortrac400MDT:
                        return 400;
                    case FortracMDTProduct_ISO.Fortrac600MDT:
                        return 600;
                    case FortracMDTProduct_ISO.Fortrac800MDT:
                        return 800;
                    case FortracMDTProduct_ISO.Fortrac1000MDT:
                        return 1000;
                    default:
                        return 2; //this would be an invalid choice
                }
            }
        }

        /// <summary>
        /// Depends only on DesignLife. The default of 2 applies only to a value outside the
        /// declared enum members.
        /// </summary>
        private double CreepReductionFactor
        {
            get
            {
                switch (DesignLife)
                {
                    case MDTDesignLife_ISO.Year10:
                        return 1.36;
                    case MDTDesignLife_ISO.Year60:
                        return 1.39;
                    case MDTDesignLife_ISO.Year120:
                        return 1.40;
                    default:
                        return 2;
                }
            }
        }

        /// <summary>
        /// Two-way lookup: the soil group picks the table and the product picks the entry. Any
        /// SoilGroup other than Sand or SandyGravel, including an undeclared value, uses the
        /// crushed-gravel table. For example, Fortrac 80 MDT in sandy gravel gives 1.18, and the
        /// same product in crushed gravel gives 1.24.
        /// </summary>
        private double InstallationDamageFactor
        {
            get
            {
                if (SoilGroup == MDTSoilGroup_ISO.Sand)
                {
                    switch (FortracMDTModel)
                    {
                        case FortracMDTProduct_ISO.Fortrac35MDT:
                            return 1.24;
                        case FortracMDTProduct_ISO.Fortrac55MDT:
                            return 1.18;
                        case FortracMDTProduct_ISO.Fortrac80MDT:
                            return 1.11;
                        case FortracMDTProduct_ISO.Fortrac110MDT:
                        case FortracMDTProduct_ISO.Fortrac150MDT:
                        case FortracMDTProduct_ISO.Fortrac200MDT:
                            return 1.02;
                        case FortracMDTProduct_ISO.Fortrac300MDT:
                            return 1.03;
                        case FortracMDTProduct_ISO.Fortrac400MDT:
                            return 1.05;
                        case FortracMDTProduct_ISO.Fortrac600MDT:
                        case FortracMDTProduct_ISO.Fortrac800MDT:
                        case FortracMDTProduct_ISO.Fortrac1000MDT:
                            return 1.06;
                        default:
                            return 2; //this would be an invalid choice
                    }
                }
                else if (SoilGroup == MDTSoilGroup_ISO.SandyGravel)
                {
                    switch (FortracMDTModel)
                    {
                        case FortracMDTProduct_ISO.Fortrac35MDT:
                            return 1.31;
                        case FortracMDTProduct_ISO.Fortrac55MDT:
                            return 1.25;
                        case FortracMDTProduct_ISO.Fortrac80MDT:
                            return 1.18;
                        case FortracMDTProduct_ISO.Fortrac110MDT:
                        case FortracMDTProduct_ISO.Fortrac150MDT:
                            return 1.09;
                        case FortracMDTProduct_ISO.Fortrac200MDT:
                            return 1.08;
                        case FortracMDTProduct_ISO.Fortrac300MDT:
                            return 1.07;
                        case FortracMDTProduct_ISO.Fortrac400MDT:
                            return 1.05;
                        case FortracMDTProduct_ISO.Fortrac600MDT:
                        case FortracMDTProduct_ISO.Fortrac800MDT:
                        case FortracMDTProduct_ISO.Fortrac1000MDT:
                            return 1.04;
                        default:
                            return 2; //this would be an invalid choice
                    }
                }
                else //soil group = crushed gravel
                {
                    switch (FortracMDTModel)
                    {
                        case FortracMDTProduct_ISO.Fortrac35MDT:
                            return 1.35;
                        case FortracMDTProduct_ISO.Fortrac55MDT:
                            return 1.31;
                        case FortracMDTProduct_ISO.Fortrac80MDT:
                            return 1.24;
                        case FortracMDTProduct_ISO.Fortrac110MDT:
                            return 1.15;
                        case FortracMDTProduct_ISO.Fortrac150MDT:
                            return 1.14;
                        case FortracMDTProduct_ISO.Fortrac200MDT:
                        case FortracMDTProduct_ISO.Fortrac300MDT:
                            return 1.12;
                        case FortracMDTProduct_ISO.Fortrac400MDT:
                            return 1.06;
                        case FortracMDTProduct_ISO.Fortrac600MDT:
                        case FortracMDTProduct_ISO.Fortrac800MDT:
                        case FortracMDTProduct_ISO.Fortrac1000MDT:
                            return 1.02;
                        default:
                            return 2; //this would be an invalid choice
                    }
                }
            }
        }

        /// <summary>
        /// All three declared pH ranges return 1, so this factor changes OverallRF only when PH
        /// holds an undeclared value, which falls through to the return of 2.
        /// </summary>
        private double EnvironmentalFactor
        {
            get
            {
                switch (PH)
                {
                    case MDTpHrange_ISO.Acidic:
                        return 1;
                    case MDTpHrange_ISO.Neutral:
                        return 1;
                    case MDTpHrange_ISO.Alkaline:
                        return 1;
                }
                return 2;
            }
        }

        /// <summary>
        /// Neutral pH returns 1 whatever the design life, and acidic or alkaline pH use the
        /// design-life table. For example, alkaline pH at 120 years gives 1.26, while neutral pH at
        /// 120 years gives 1.
        /// </summary>
        private double endL
        {
            get
            {
                if (PH == MDTpHrange_ISO.Neutral)
                {
                    return 1;
                }

                switch (DesignLife)
                {
                    case MDTDesignLife_ISO.Year10:
                        return 1.0;
                    case MDTDesignLife_ISO.Year60:
                        return 1.04;
                    case MDTDesignLife_ISO.Year120:
                        return 1.26;
                    default:
                        return 2;
                }
            }
        }

        /// <summary>
        /// Multiplies all the reduction factors together. For example, Fortrac 110 MDT in sand with
        /// a 60-year life and alkaline pH gives 1.39 × 1.02 × 1.0 × 1 × 1.04 = 1.474512.
        /// </summary>
        private double OverallRF
        {
            get { return CreepReductionFactor * InstallationDamageFactor * _otherRF * EnvironmentalFactor * endL; }
        } 

        [Label("Overall Reduction Factor")]
        public string OverallRFDisplay
        {
            get { return UnitHelper.FormatValue(OverallRF, 4u); }
        }

        // Tal is the allowable tensilecapacity
        private double FactoredTensileCapacity
        {
            // Converts the capacity before dividing, so the result is in display units. In the
            // OverallRF example, if ToDisplayUnits returns 110, the result is 110 / 1.474512 ≈
            // 74.60.
            get { return UnitDisplay.ToDisplayUnits(TensileCapacity, _unitSystem) / OverallRF; }
        }

        [Label("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay
        {
            get
            {
                return UnitDisplay.FormatFactoredCapacity(FactoredTensileCapacity, IsFofSDependent, _unitSystem);
            }
        }

        [Label("F of S Dependent")]
        public bool IsFofSDependent { get; set; }

        [Label("Force Distribution")]
        public ForceDistributionType ForceDistribution { get; set; }

        /// <summary>
        /// Set to 0 by the constructor, and Initialize copies it unchanged into forceOrientation.
        /// </summary>
        [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation { get; set; }

        [Label("Interface Adhesion")]
        public string InterfaceAdhesionDisplay
        {
            get { return _interfaceAdhesion + (_unitSystem == UnitSystem.Metric ? "" : ""); }
        }

        /// <summary>
        /// Fixed at 2.0 with no setter; Initialize forwards it as surfaceAreaFactor.
        /// </summary>
        [Label("Surface Area Factor")]
        public double SurfaceAreaFactor
        {
            get
            {
                return 2.0;
            }
        }

        /// <summary>
        /// Reads the inputs and derived values at call time and hands them to the inherited
        /// SetProperties, so any input changed afterwards needs another call before it takes
        /// effect. The capacity goes in unfactored, in display units, with OverallRF as a separate
        /// reduction factor rather than already divided in. Distributed force selects
        /// IntegrationOption.Average, and any other value selects Point.
        /// </summary>
        public void Initialize()
        {
           SetProperties(new GeosyntheticCalculatedProperties
            {
                foSDependent = IsFofSDependent,
                faceAnchorage = Anchorage,
                integrationOption = (ForceDistribution == ForceDistributionType.Distributed ? IntegrationOption.Average : IntegrationOption.Point),
                interfaceShearAngle = InterfaceShearAngle,
                pulloutReductionFactor = ResRF,
                forceOrientation = ForceOrientation,
                tensileCapacity = UnitDisplay.ToDisplayUnits(TensileCapacity, _unitSystem),
                tensileCapacityReductionFactor = OverallRF,
                interfaceAdhesion = _interfaceAdhesion,
                surfaceAreaFactor = SurfaceAreaFactor
            });
        }
    }
}
