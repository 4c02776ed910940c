/*
 * Turns a set of chosen options into the numbers a geosynthetic reinforcement needs. The options
 * are product, fill soil, D50 particle size, friction angle, analysis type, temperature, design
 * life and pH. From them it derives a tensile capacity looked up per product, an overall reduction
 * factor that is the product of four table lookups (A1 to A4), and an interface shear angle built
 * from the friction angle and a soil-dependent coefficient. The labelled properties both take
 * those choices and show the derived values as formatted strings. Initialize reads the current
 * choices, recomputes every derived value and hands them to the base class in one
 * GeosyntheticCalculatedProperties object, so every option must be set before it is called.
 */
using System;
using Ixtador;
using Ixtador.Slope.Reinforcement;

namespace Norrovan
{
    [Label("ParaLink GeoGrid")]
    public partial class ParaLink : Geosynthetic
    {
        /// <summary>
        /// The unit system is read once here. The conversions in factoredTensileCapacity and
        /// Initialize, and the unit suffixes in the display strings, all use this stored value
        /// rather than a fresh lookup.
        /// </summary>
        public ParaLink()
        {
            this.m_unitSystem = UnitHelper.GetUnitSystem(); 
        }

        UnitSystem m_unitSystem;

        #region PROPERTIES
        /// <summary>
        /// Drives both the capacity table in GetTensileCapacity and the product groups in A3. Left
        /// unset it holds the enum's first member, PL100, because enum members take implicit values
        /// from zero.
        /// </summary>
        ParaLinkProduct m_product;

        [Label("ParaLink Product")]
        public ParaLinkProduct ParaLinkModel
        {
            get { return m_product; }
            set { m_product = value; }
        }

        /// <summary>
        /// Selects the branch of A3. Left unset it holds the first member, SiltySand.
        /// </summary>
        ParticleSizeType m_particleSizeType;

        [Label("D50 particle size")]
        public ParticleSizeType ParticleSize
        {
            get { return m_particleSizeType; }
            set { m_particleSizeType = value; }
        }


        CommonSoil m_soilType;

        [Label("Fill Material")]
        public CommonSoil SoilType
        {
            get { return m_soilType; }
            set { m_soilType = value; }
        }

        /// <summary>
        /// Friction angle in degrees, converted to radians in GetInterfaceShearAngle. The setter
        /// stores any value without a range check.
        /// </summary>
        double m_internalFrictionAngle = 0.0;

        [Label("Internal Friction Angle of the Soil Structure (°)")]
        public double InternalFrictionAngle
        {
            get { return m_internalFrictionAngle; }
            set { m_internalFrictionAngle = value; }
        }

        [Label("Pullout Coefficient")]
        public double PulloutCoefficient
        {
            // Coefficient chosen by fill soil: 0.4 for clay, 0.7 for silt, 0.9 for sand or gravel,
            // and 2.0 for any other value. The default label is written first, but in a C# switch
            // that does not change which case matches. It is recomputed on every read, so the
            // shear angle always follows the current SoilType.
            get
            {
                switch (SoilType)
                {
                    default:
                    {
                        return 2.0;
                    }

                    case CommonSoil.Clay:
                    {
                        return 0.4;
                    }

                    case CommonSoil.Gravel:
                    case CommonSoil.Sand:
                    {
                        return 0.9;
                    }

                    case CommonSoil.Silt:
                    {
                        return 0.7;
                    }
                }
            }
        }

        /// <summary>
        /// Computes atan(coefficient × tan φ) and returns it in degrees. For example, φ = 30° with
        /// sand gives tan 30° ≈ 0.5774, times 0.9 ≈ 0.5196, and atan ≈ 27.46°. With a coefficient
        /// of 1 the result equals φ; below 1 it is smaller, and above 1 it is larger.
        /// </summary>
        double GetInterfaceShearAngle()
        {
            double radians = this.m_internalFrictionAngle * System.Math.PI / 180.0;

            return System.Math.Atan(this.PulloutCoefficient * System.Math.Tan(radians)) * 180.0 / System.Math.PI;
        }

        [Label("Interface Shear Angle (°)")]
        public string InterfaceShearAngleDisplay
        {
            get
            {
                // Rounded to two decimals only for display; Initialize receives the unrounded
                // value.
                return UnitHelper.FormatValue(this.GetInterfaceShearAngle(), 2);
            }
        }

        /// <summary>
        /// Starts at 1.0 and is passed unchanged as pulloutReductionFactor in Initialize. No
        /// calculation in this class uses it.
        /// </summary>
        double m_resRF = 1.0;

        [Label("Pullout Resistance Reduction Factor")]
        public double ResRF
        {
            get { return m_resRF; }
            set { m_resRF = value; }
        }

        /// <summary>
        /// Only Static is tabulated in A1; every other analysis makes A1 equal 1.0.
        /// </summary>
        CommonAnalysis m_Analysis;

        [Label("Analysis")]
        public CommonAnalysis Analysis
        {
            get { return m_Analysis; }
            set { m_Analysis = value; }
        }

        /// <summary>
        /// A1 and A2 each treat C20 as one case and send every other temperature to a second table.
        /// </summary>
        CommonTemperature m_temperature;

        [Label("Temperature")]
        public CommonTemperature Temperature
        {
            get { return m_temperature; }
            set { m_temperature = value; }
        }

        /// <summary>
        /// Read by A1, A2 and A4, so it affects three of the four reduction factors.
        /// </summary>
        CommonDesignLife m_designLife;

        [Label("Design Life")]
        public CommonDesignLife DesignLife
        {
            get { return m_designLife; }
            set { m_designLife = value; }
        }

        /// <summary>
        /// Read only by A2.
        /// </summary>
        CommonPHOption m_pHOption;

        [Label("pH")]
        public CommonPHOption PH
        {
            get { return m_pHOption; }
            set { m_pHOption = value; }
        }

        /// <summary>
        /// Copied to faceAnchorage in Initialize and read nowhere else in this class.
        /// </summary>
        bool m_faceAnchorage = false;

        [Label("Face Anchorage")]
        public bool Anchorage
        {
            get { return m_faceAnchorage; }
            set { m_faceAnchorage = value; }
        }

        [Label("Tensile Capacity")]
        public string TensileCapacityDisplay
        {
            get
            {
                // Shows the table capacity with the unit for the stored unit system. Unlike
                // FactoredTensileCapacityDisplay, this value is not divided by OverallRF.
                return UnitHelper.FormatWithUnit(this.GetTensileCapacity(), m_unitSystem);
            }
        }

        /// <summary>
        /// Returns the capacity before any unit conversion; the callers convert it with the stored
        /// unit system.
        /// </summary>
        double GetTensileCapacity()
        {
            switch (this.ParaLinkModel)
            {
                // Most capacities sit slightly above the number in the name: PL200 gives 201 and
                // PL1000 gives 1013, while PL100, PL150 and PL350 are within one of it.
                case ParaLinkProduct.PL100:
                {
                    return 100.0;
                }
                case ParaLinkProduct.PL150:
                {
                    return 150.0;
                }
                case ParaLinkProduct.PL200:
                {
                    return 201.0;
                }
                case ParaLinkProduct.PL250:
                {
                    return 251.0;
                }
                case ParaLinkProduct.PL300:
                {
                    return 301.0;
                }
                case ParaLinkProduct.PL350:
                {
                    return 351.0;
                }
                case ParaLinkProduct.PL400:
                {
                    return 402.0;
                }
                case ParaLinkProduct.PL450:
                {
                    return 452.0;
                }
                case ParaLinkProduct.PL500:
                {
                    return 502.0;
                }
                case ParaLinkProduct.PL550:
                {
                    return 553.0;
                }
                case ParaLinkProduct.PL600:
                {
                    return 603.0;
                }
                case ParaLinkProduct.PL650:
                {
                    return 653.0;
                }
                case ParaLinkProduct.PL700:
                {
                    return 703.0;
                }
                case ParaLinkProduct.PL750:
                {
                    return 754.0;
                }
                case ParaLinkProduct.PL800:
                {
                    return 804.0;
                }
                case ParaLinkProduct.PL850:
                {
                    return 854.0;
                }
                case ParaLinkProduct.PL900:
                {
                    return 904.0;
                }
                case ParaLinkProduct.PL950:
                {
                    return 956.0;
                }
                case ParaLinkProduct.PL1000:
                {
                    return 1013;
                }
                case ParaLinkProduct.PL1050:
                {
                    return 1055;
                }
                case ParaLinkProduct.PL1100:
                {
                    return 1105;
                }
                case ParaLinkProduct.PL1150:
                {
                    return 1156;
                }
                case ParaLinkProduct.PL1200:
                {
                    return 1206;
                }
                case ParaLinkProduct.PL1250:
                {
                    return 1257;
                }
                case ParaLinkProduct.PL1300:
                {
                    return 1307;
                }
                case ParaLinkProduct.PL1350:
                {
                    return 1357;
                }
                case ParaLinkProduct.PL1500:
                {
                    return 1508;
                }
                case ParaLinkProduct.PL1600:
                {
                    return 1608;
                }
                // A value outside the listed members lands here and yields 2.0.
                default:
                {
                    return 2.0;
                }
            }
        }

        /// <summary>
        /// First reduction factor. For Static analysis it picks a table by temperature (C20 or any
        /// other) and then a value by design life. For example, Static, C20, Year60 gives 1.37, and
        /// Static with any other temperature and Year120 gives 1.43. A design life other than the
        /// three listed gives 2.0, and any non-Static analysis gives 1.0 whatever the other options
        /// are.
        /// </summary>
        double A1()
        {
            switch (Analysis)
            {
                case CommonAnalysis.Static:
                {
                    switch (Temperature)
                    {
                        case CommonTemperature.C20:
                        {
                            switch (DesignLife)
                            {
                                case CommonDesignLife.Year2:
                                {
                                    return 1.29;
                                }

                                case CommonDesignLife.Year60:
                                {
                                    return 1.37;
                                }

                                case CommonDesignLife.Year120:
                                {
                                    return 1.38;
                                }

                                default:
                                {
                                    return 2.0;
                                }
                            }
                        }

                        // Every temperature other than C20 uses this table. For each design life
                        // its value is larger than the C20 value.
                        default:
                        {// Greater than 40
                            switch (DesignLife)
                            {
                                case CommonDesignLife.Year2:
                                {
                                    return 1.33;
                                }

                                case CommonDesignLife.Year60:
                                {
                                    return 1.41;
                                }

                                case CommonDesignLife.Year120:
                                {
                                    return 1.43;
                                }

                                default:
                                {
                                    return 2.0;
                                }
                            }
                        }
                    }
                }

                default:
                {
                    return 1.0;
                }
            }
        }

        /// <summary>
        /// Second reduction factor; it ignores Analysis. Temperature (C20 or any other) selects a
        /// table, design life a row, and pH a value. For example, a non-C20 temperature with
        /// Year120 and PH96To11 gives 1.25. A pH outside the three listed values gives 2.0.
        /// </summary>
        double A2()
        {
            switch (Temperature)
            {
                case CommonTemperature.C20:
                {
                    switch (DesignLife)
                    {
                        case CommonDesignLife.Year2:
                        {
                            // For a two-year life the two lower pH ranges share one value; the
                            // longer lives split all three.
                            switch (PH)
                            {
                                case CommonPHOption.PH4To9:
                                case CommonPHOption.PH91To95:
                                {
                                    return 1.0;
                                }

                                case CommonPHOption.PH96To11:
                                {
                                    return 1.01;
                                }

                                default:
                                {
                                    return 2.0;
                                }
                            }
                        }

                        case CommonDesignLife.Year60:
                        {
                            switch (PH)
                            {
                                case CommonPHOption.PH4To9:
                                {
                                    return 1.02;
                                }

                                case CommonPHOption.PH91To95:
                                {
                                    return 1.03;
                                }

                                case CommonPHOption.PH96To11:
                                {
                                    return 1.07;
                                }

                                default:
                                {
                                    return 2.0;
                                }
                            }
                        }

                        // Covers Year120 and every other design life. So, unlike A1, an unlisted
                        // design life here uses the 120-year row instead of 2.0.
                        default:
                        {// 120 yvears
                            switch (PH)
                            {
                                case CommonPHOption.PH4To9:
                                {
                                    return 1.03;
                                }

                                case CommonPHOption.PH91To95:
                                {
                                    return 1.05;
                                }

                                case CommonPHOption.PH96To11:
                                {
                                    return 1.12;
                                }

                                default:
                                {
                                    return 2.0;
                                }
                            }
                        }
                    }
                }

                // Same layout as the C20 table, and for every design life and pH its value is
                // higher than the C20 one.
                default:
                {// Greater than 40
                    switch (DesignLife)
                    {
                        case CommonDesignLife.Year2:
                        {
                            switch (PH)
                            {
                                case CommonPHOption.PH4To9:
                                case CommonPHOption.PH91To95:
                                {
                                    return 1.01;
                                }

                                case CommonPHOption.PH96To11:
                                {
                                    return 1.02;
                                }

                                default:
                                {
                                    return 2.0;
                                }
                            }
                        }

                        case CommonDesignLife.Year60:
                        {
                            switch (PH)
                            {
                                case CommonPHOption.PH4To9:
                                {
                                    return 1.06;
                                }

                                case CommonPHOption.PH91To95:
                                {
                                    return 1.10;
                                }

                                case CommonPHOption.PH96To11:
                                {
                                    return 1.14;
                                }

                                default:
                                {
                                    return 2.0;
                                }
                            }
                        }

                        default:
                        {// 120 yvears
                            switch (PH)
                            {
                                case CommonPHOption.PH4To9:
                                {
                                    return 1.15;
                                }

                                case CommonPHOption.PH91To95:
                                {
                                    return 1.17;
                                }

                                case CommonPHOption.PH96To11:
                                {
                                    return 1.25;
                                }

                                default:
                                {
                                    return 2.0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Third reduction factor, chosen by particle size and then by product group. The groups
        /// run PL100–PL450, PL500–PL650 and PL700 upward. SiltySand and ConcreteSand merge the
        /// first two groups into one. For example, CoarseGravel with PL600 gives 1.03.
        /// </summary>
        double A3()
        {
            switch (ParticleSize)
            {
                // Although written first, this branch runs only for sizes with no case of their
                // own. Among the enum's members that is MistoGranular alone, which gives 1.25,
                // 1.05 or 1.01 by product group.
                default:
                {
                    switch (ParaLinkModel)
                    {
                        case ParaLinkProduct.PL100:
                        case ParaLinkProduct.PL150:
                        case ParaLinkProduct.PL200:
                        case ParaLinkProduct.PL250:
                        case ParaLinkProduct.PL300:
                        case ParaLinkProduct.PL350:
                        case ParaLinkProduct.PL400:
                        case ParaLinkProduct.PL450:
                        {
                            return 1.25;
                        }

                        case ParaLinkProduct.PL500:
                        case ParaLinkProduct.PL550:
                        case ParaLinkProduct.PL600:
                        case ParaLinkProduct.PL650:
                        {
                            return 1.05;
                        }

                        case ParaLinkProduct.PL700:
                        case ParaLinkProduct.PL750:
                        case ParaLinkProduct.PL800:
                        case ParaLinkProduct.PL850:
                        case ParaLinkProduct.PL900:
                        case ParaLinkProduct.PL950:
                        case ParaLinkProduct.PL1000:
                        case ParaLinkProduct.PL1050:
                        case ParaLinkProduct.PL1100:
                        case ParaLinkProduct.PL1150:
                        case ParaLinkProduct.PL1200:
                        case ParaLinkProduct.PL1250:
                        case ParaLinkProduct.PL1300:
                        case ParaLinkProduct.PL1350:
                        case ParaLinkProduct.PL1500:
                        case ParaLinkProduct.PL1600:

                        {
                            return 1.01;
                        }

                        // An unlisted product value yields 2.0 here, as it does in each size
                        // branch below.
                        default:
                        {
                            return 2.0;
                        }
                    }
                }

                case ParticleSizeType.SiltySand:
                {
                    switch (ParaLinkModel)
                    {
                        case ParaLinkProduct.PL100:
                        case ParaLinkProduct.PL150:
                        case ParaLinkProduct.PL200:
                        case ParaLinkProduct.PL250:
                        case ParaLinkProduct.PL300:
                        case ParaLinkProduct.PL350:
                        case ParaLinkProduct.PL400:
                        case ParaLinkProduct.PL450:
                        case ParaLinkProduct.PL500:
                        case ParaLinkProduct.PL550:
                        case ParaLinkProduct.PL600:
                        case ParaLinkProduct.PL650:
                        {
                            return 1.01;
                        }

                        case ParaLinkProduct.PL700:
                        case ParaLinkProduct.PL750:
                        case ParaLinkProduct.PL800:
                        case ParaLinkProduct.PL850:
                        case ParaLinkProduct.PL900:
                        case ParaLinkProduct.PL950:
                        case ParaLinkProduct.PL1000:
                        case ParaLinkProduct.PL1050:
                        case ParaLinkProduct.PL1100:
                        case ParaLinkProduct.PL1150:
                        case ParaLinkProduct.PL1200:
                        case ParaLinkProduct.PL1250:
                        case ParaLinkProduct.PL1300:
                        case ParaLinkProduct.PL1350:
                        case ParaLinkProduct.PL1500:
                        case ParaLinkProduct.PL1600:

                        {
                            return 1.0;
                        }

                        default:
                        {
                            return 2.0;
                        }
                    }
                }

                case ParticleSizeType.ConcreteSand:
                {
                    switch (ParaLinkModel)
                    {
                        case ParaLinkProduct.PL100:
                        case ParaLinkProduct.PL150:
                        case ParaLinkProduct.PL200:
                        case ParaLinkProduct.PL250:
                        case ParaLinkProduct.PL300:
                        case ParaLinkProduct.PL350:
                        case ParaLinkProduct.PL400:
                        case ParaLinkProduct.PL450:
                        case ParaLinkProduct.PL500:
                        case ParaLinkProduct.PL550:
                        case ParaLinkProduct.PL600:
                        case ParaLinkProduct.PL650:
                        {
                            return 1.02;
                        }

                        case ParaLinkProduct.PL700:
                        case ParaLinkProduct.PL750:
                        case ParaLinkProduct.PL800:
                        case ParaLinkProduct.PL850:
                        case ParaLinkProduct.PL900:
                        case ParaLinkProduct.PL950:
                        case ParaLinkProduct.PL1000:
                        case ParaLinkProduct.PL1050:
                        case ParaLinkProduct.PL1100:
                        case ParaLinkProduct.PL1150:
                        case ParaLinkProduct.PL1200:
                        case ParaLinkProduct.PL1250:
                        case ParaLinkProduct.PL1300:
                        case ParaLinkProduct.PL1350:
                        case ParaLinkProduct.PL1500:
                        case ParaLinkProduct.PL1600:

                        {
                            return 1.01;
                        }

                        default:
                        {
                            return 2.0;
                        }
                    }
                }

                case ParticleSizeType.CoarseGravel:
                {
                    switch (ParaLinkModel)
                    {
                        case ParaLinkProduct.PL100:
                        case ParaLinkProduct.PL150:
                        case ParaLinkProduct.PL200:
                        case ParaLinkProduct.PL250:
                        case ParaLinkProduct.PL300:
                        case ParaLinkProduct.PL350:
                        case ParaLinkProduct.PL400:
                        case ParaLinkProduct.PL450:
                        {
                            return 1.05;
                        }

                        case ParaLinkProduct.PL500:
                        case ParaLinkProduct.PL550:
                        case ParaLinkProduct.PL600:
                        case ParaLinkProduct.PL650:
                        {
                            return 1.03;
                        }

                        case ParaLinkProduct.PL700:
                        case ParaLinkProduct.PL750:
                        case ParaLinkProduct.PL800:
                        case ParaLinkProduct.PL850:
                        case ParaLinkProduct.PL900:
                        case ParaLinkProduct.PL950:
                        case ParaLinkProduct.PL1000:
                        case ParaLinkProduct.PL1050:
                        case ParaLinkProduct.PL1100:
                        case ParaLinkProduct.PL1150:
                        case ParaLinkProduct.PL1200:
                        case ParaLinkProduct.PL1250:
                        case ParaLinkProduct.PL1300:
                        case ParaLinkProduct.PL1350:
                        case ParaLinkProduct.PL1500:
                        case ParaLinkProduct.PL1600:
                        {
                            return 1.02;
                        }

                        default:
                        {
                            return 2.0;
                        }
                    }
                }

              
            }
        }

        /// <summary>
        /// Fourth reduction factor, from design life only: 1.0 for Year2, 1.02 for Year60, and 1.05
        /// for Year120 or any other value.
        /// </summary>
        double A4()
        {
            switch (DesignLife)
            {
                case CommonDesignLife.Year2:
                {
                    return 1.0;
                }

                case CommonDesignLife.Year60:
                {
                    return 1.02;
                }

                default:
                {
                    return 1.05;
                }
            }
        }

        /// <summary>
        /// Product of the four factors, recomputed on every read so it follows the current options.
        /// For example, Static, C20, Year60, PH4To9, ConcreteSand and PL500 give 1.37 × 1.02 × 1.02
        /// × 1.02 ≈ 1.4539. Every table entry is at least 1.0, so the result is at least 1.0 and
        /// never zero when used as a divisor.
        /// </summary>
        double OverallRF
        {
            get
            {
                return this.A1() * this.A2() * this.A3() * this.A4(); 
            }
        }

        [Label("Overall Reduction Factor")]
        public string OverallRFDisplay
        {
            get
            {
                // Four decimals, so the example above shows as 1.4539.
                return UnitHelper.FormatValue(this.OverallRF, 4);
            }
        }

        /// <summary>
        /// Converts the table capacity to the stored unit system first, then divides by OverallRF.
        /// Continuing the example, PL500 gives 502 / 1.4539 ≈ 345.3 when the conversion leaves the
        /// value unchanged.
        /// </summary>
        double factoredTensileCapacity
        {
            get
            {
                return UnitHelper.ConvertToUnitSystem(this.GetTensileCapacity(), this.m_unitSystem) / this.OverallRF;
            }
        }

        [Label("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay
        {
            get
            {
                // The formatter also receives IsFofSDependent, so the displayed text can depend on
                // that flag as well as the number.
                return UnitHelper.FormatFactoredWithUnit(this.factoredTensileCapacity, this.IsFofSDependent, this.m_unitSystem);
            }
        }

        /// <summary>
        /// Copied to foSDependent in Initialize and passed to the factored capacity display.
        /// </summary>
        bool m_isFofSDependent = false;

        [Label("F of S Dependent")]
        public bool IsFofSDependent
        {
            get { return m_isFofSDependent; }
            set { m_isFofSDependent = value; }
        }

        /// <summary>
        /// In Initialize only Distributed maps to IntegrationOption.Average; every other value maps
        /// to Point.
        /// </summary>
        ForceDistributionType m_forceDistribution;

        [Label("Force Distribution")]
        public ForceDistributionType ForceDistribution
        {
            get { return m_forceDistribution; }
            set { m_forceDistribution = value; }
        }

        /// <summary>
        /// The label reads 0 as axial and 1 as parallel to the slice base. The setter keeps any
        /// value, and Initialize passes it through as is.
        /// </summary>
        double m_forceOrientation = 0.0;

        [Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation
        {
            get { return m_forceOrientation; }
            set { m_forceOrientation = value; }
        }

        double m_interfaceAdhesion = 0.0;

        [Label("Interface Adhesion")]
        public string InterfaceAdhesionDisplay
        {
            get
            {
                // Metric gets kPa and every other unit system lbs/ft², after two spaces. The
                // number uses plain ToString with no rounding.
                return this.m_interfaceAdhesion.ToString()
                    + "  " + (this.m_unitSystem == UnitSystem.Metric ? "kPa" : "lbs/ft²");
            }
        }

        [Label("Surface Area Factor")]
        public double SurfaceAreaFactor
        {
            // Fixed at 2.0 whatever the other options are; Initialize copies it to
            // surfaceAreaFactor.
            get
            {
                return 2.0;
            }
        }
        #endregion PROPERTIES

        /// <summary>
        /// Every derived value is computed again here from the current options. Changes made after
        /// this call do not reach the object passed to SetProperties until Initialize runs again.
        /// </summary>
        public void Initialize()
        {
            Ixtador.Slope.Reinforcement.GeosyntheticCalculatedProperties calculatedProperties = 
                new Ixtador.Slope.Reinforcement.GeosyntheticCalculatedProperties();

            calculatedProperties.foSDependent = this.IsFofSDependent;
            // Maps the two-way choice onto the integration option: averaged for distributed force,
            // point otherwise.
            calculatedProperties.integrationOption 
                = (this.ForceDistribution == ForceDistributionType.Distributed) ? 
                IntegrationOption.Average : IntegrationOption.Point;

            // The tensile capacity set next is converted but not divided by OverallRF. The two
            // travel separately, unlike factoredTensileCapacity, which combines them.
            calculatedProperties.tensileCapacityReductionFactor = this.OverallRF;

            calculatedProperties.tensileCapacity = UnitHelper.ConvertToUnitSystem(this.GetTensileCapacity(), this.m_unitSystem);

            calculatedProperties.surfaceAreaFactor = this.SurfaceAreaFactor;
            calculatedProperties.interfaceAdhesion = this.m_interfaceAdhesion;
            calculatedProperties.forceOrientation = this.ForceOrientation;

            // Passed in degrees and unrounded, unlike the two-decimal display string.
            calculatedProperties.interfaceShearAngle = this.GetInterfaceShearAngle();

            calculatedProperties.pulloutReductionFactor = this.ResRF;

            calculatedProperties.faceAnchorage = this.Anchorage;

            this.SetProperties(calculatedProperties);

        }
    }
}
