/*
 * Models a ParaWeb geogrid as a Geosynthetic. The product, sheath, spacing, soil, particle size,
 * analysis, temperature, design life and pH inputs sit in plain fields, and most outputs are
 * recomputed on every read rather than cached. Lookup properties turn each enum choice into a
 * number. The reduction factors multiply into OverallRF, and the product's resistance value
 * divided by horizontal spacing gives the tensile capacity. Initialize copies these computed
 * values into a new GeosyntheticCalculatedProperties and hands it to SetProperties, so it should
 * run after the inputs are set, because the values it passes are the ones read at that moment.
 */
using System;
using Ixtador;
using Ixtador.Slope.Reinforcement;

namespace Norrovan
{
    /// <summary>
    /// Each computed property re-derives its value from the current fields when it is read, so
    /// changing any input changes every dependent display at once.
    /// </summary>
    [LabelAttribute("ParaWeb GeoGrid")]
    public class ParaWeb : Geosynthetic
    {
        /// <summary>
        /// Assigned only in the constructor, from UnitHelper.GetUnitSystem. Every unit conversion
        /// and unit label in this object follows the system that was in force when the object was
        /// created.
        /// </summary>
        UnitSystem unitSystem;

        #region Constructors

        /// <summary>
        /// Sets the starting inputs. A friction angle of 0 makes InterfaceShearAngle 0, because
        /// atan(0) is 0. A spacing of 1 makes TensileCapacity equal the raw resistance value. Force
        /// orientation 0 is the axial case named in its label. The enum fields declared in this
        /// class keep their first member, so the product starts as PW30, the particle size as
        /// SiltySand and the sheath as Sheath2E.
        /// </summary>
        public ParaWeb()
        {
            this.unitSystem = UnitHelper.GetUnitSystem();
            this.internalFrictionAngle = 0;
            this.resRF = 1;
            this.horizontalSpacing = 1;
            this.forceOrientation = 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each lookup switches on these members by name, and every lookup table below lists all
        /// twelve of them. A member added here would therefore fall into the 2.0 default branches
        /// until it is added to each table.
        /// </summary>
        public enum ParaWebProduct
        {
            [LabelAttribute("ParaWeb 30")]
            PW30,
            [LabelAttribute("ParaWeb 40")]
            PW40,
            [LabelAttribute("ParaWeb 50")]
            PW50,
            [LabelAttribute("ParaWeb 70")]
            PW70,
            [LabelAttribute("ParaWeb 75")]
            PW75,
            [LabelAttribute("ParaWeb 100")]
            PW100,
            [LabelAttribute("ParaWeb 27")]
            PW27,
            [LabelAttribute("ParaWeb 36")]
            PW36,
            [LabelAttribute("ParaWeb 37.5")]
            PW375,
            [LabelAttribute("ParaWeb 45")]
            PW45,
            [LabelAttribute("ParaWeb 54")]
            PW54,
            [LabelAttribute("ParaWeb 63")]
            PW63
        }

        [LabelAttribute("ParaWeb Product")]
        public ParaWebProduct ParaWebModel
        {
            get { return this.paraWebModel; }
            set { this.paraWebModel = value; }
        }
        ParaWebProduct paraWebModel;

        /// <summary>
        /// ParticleSizeRF matches SiltySand, ConcreteSand and CoarseGravel by name. MistoGranular
        /// is handled by that switch's default branch, which has its own per-product values.
        /// </summary>
        public enum ParticleSizeType
        {
            [LabelAttribute("<0.1mm (Silty Sand)")]
            SiltySand,
            [LabelAttribute("<1.0 mm (Concrete Sand)")]
            ConcreteSand,
            [LabelAttribute("<15 mm (Coarse Gravel)")]
            CoarseGravel,
            [LabelAttribute(">15mm (Misto Granular)")]
            MistoGranular
        }

        [LabelAttribute("D50 Particle Size")]
        public ParticleSizeType ParticleSize
        {
            get { return this.particleSize; }
            set { this.particleSize = value; }
        }
        ParticleSizeType particleSize;

        [LabelAttribute("Fill Material")]
        public CommonSoil SoilType
        {
            get { return this.soilType; }
            set { this.soilType = value; }
        }
        CommonSoil soilType;

        [LabelAttribute("Internal Friction Angle of the Soil Structure (°)")]
        public double InternalFrictionAngle
        {
            get { return this.internalFrictionAngle; }
            set { this.internalFrictionAngle = value; }
        }
        double internalFrictionAngle;

        /// <summary>
        /// Read-only and derived only from SoilType. Sand and Silt give 0.7, Gravel 0.9, Clay 0.4,
        /// and any other CommonSoil value gives 2.0. Its only use here is to scale the friction
        /// angle's tangent in InterfaceShearAngle.
        /// </summary>
        [LabelAttribute("Pullout Coefficient")]
        public double PulloutCoefficient
        {
            get
            {
                switch (this.SoilType)
                {
                    case CommonSoil.Sand:
                    case CommonSoil.Silt:
                        return 0.7;
                    case CommonSoil.Gravel:
                        return 0.9;
                    case CommonSoil.Clay:
                        return 0.4;
                    default:
                        return 2.0;
                }
            }
        }

        /// <summary>
        /// Converts the friction angle to radians, scales its tangent by the pullout coefficient,
        /// and returns the arctangent in degrees. For example, sand at 30° gives tan 30° = 0.5774,
        /// times 0.7 = 0.4041, and atan of that is about 22.0°. The result is handed over in
        /// degrees in Initialize.
        /// </summary>
        private double InterfaceShearAngle
        {
            get
            {
                var radians = this.InternalFrictionAngle * Math.PI / 180;
                return Math.Atan(this.PulloutCoefficient * Math.Tan(radians)) * (180 / Math.PI);
            }
        }

        /// <summary>
        /// Formats the same degree value with 2 passed to FormatValue. It recomputes from the
        /// current friction angle and soil on every read.
        /// </summary>
        [LabelAttribute("Interface Shear Angle (°)")]
        public string InterfaceShearAngleDisplay
        {
            get
            {
                return UnitHelper.FormatValue(this.InterfaceShearAngle, 2);
            }
        }

        /// <summary>
        /// Not part of OverallRF. Initialize passes it unchanged as the pullout reduction factor,
        /// and it starts at 1 from the constructor.
        /// </summary>
        [LabelAttribute("Pullout Resistance Reduction Factor")]
        public double ResRF
        {
            get { return this.resRF; }
            set { this.resRF = value; }
        }
        double resRF;

        /// <summary>
        /// Chooses between the two resistance tables in ResistanceFactor: Sheath2E reads the second
        /// table, and Sheath2S reads the first.
        /// </summary>
        public enum SheathType
        {
            [LabelAttribute("2E/2D or ME/MD")]
            Sheath2E,
            [LabelAttribute("2S or MS")]
            Sheath2S
        }

        [LabelAttribute("Sheath Type")]
        public SheathType Sheath
        {
            get { return this.sheath; }
            set { this.sheath = value; }
        }
        SheathType sheath;

        /// <summary>
        /// Used as the divisor in TensileCapacity, so a larger spacing lowers the capacity in
        /// proportion. A spacing of 0 makes the double division give positive infinity, because
        /// every resistance value is positive.
        /// </summary>
        [LabelAttribute("Horizontal Spacing (m)")]
        public double HorizontalSpacing
        {
            get { return this.horizontalSpacing; }
            set { this.horizontalSpacing = value; }
        }
        double horizontalSpacing;

        /// <summary>
        /// Per-product resistance value, chosen first by sheath and then by model. For PW27, PW36,
        /// PW375, PW45, PW54 and PW63 both tables give the same number. The other six differ; for
        /// example, PW100 gives 112.5 with Sheath2S but 100.54 with Sheath2E.
        /// </summary>
        double ResistanceFactor
        {
            get
            {
                // Any sheath other than Sheath2E takes this first table, which gives the larger
                // values for PW30, PW40, PW50, PW70, PW75 and PW100.
                if (this.Sheath != SheathType.Sheath2E)
                {
                    switch (this.ParaWebModel)
                    {
                        case ParaWebProduct.PW100:
                            return 112.5;
                        case ParaWebProduct.PW27:
                            return 27.14;
                        case ParaWebProduct.PW30:
                            return 33.75;
                        case ParaWebProduct.PW36:
                            return 36.18;
                        case ParaWebProduct.PW375:
                            return 37.7;
                        case ParaWebProduct.PW40:
                            return 45.0;
                        case ParaWebProduct.PW45:
                            return 45.22;
                        case ParaWebProduct.PW50:
                            return 56.25;
                        case ParaWebProduct.PW54:
                            return 54.27;
                        case ParaWebProduct.PW63:
                            return 63.31;
                        case ParaWebProduct.PW70:
                            return 78.78;
                        case ParaWebProduct.PW75:
                            return 84.35;
                        default:
                            return 2.0;
                    }
                }
                else
                {
                    switch (this.ParaWebModel)
                    {
                        case ParaWebProduct.PW30:
                            return 30.16;
                        case ParaWebProduct.PW40:
                            return 40.2;
                        case ParaWebProduct.PW50:
                            return 50.27;
                        case ParaWebProduct.PW70:
                            return 70.38;
                        case ParaWebProduct.PW75:
                            return 75.4;
                        case ParaWebProduct.PW100:
                            return 100.54;
                        case ParaWebProduct.PW27:
                            return 27.14;
                        case ParaWebProduct.PW36:
                            return 36.18;
                        case ParaWebProduct.PW375:
                            return 37.7;
                        case ParaWebProduct.PW45:
                            return 45.22;
                        case ParaWebProduct.PW54:
                            return 54.27;
                        case ParaWebProduct.PW63:
                            return 63.31;
                        default:
                            return 2.0;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the unfactored capacity per unit of spacing. FactoredTensileCapacityDisplay shows
        /// the value after division by OverallRF.
        /// </summary>
        [LabelAttribute("Tensile Capacity")]
        public string TensileCapacityDisplay
        {
            get { return UnitHelper.FormatWithUnit(this.TensileCapacity, this.unitSystem); }
        }

        /// <summary>
        /// Resistance value divided by horizontal spacing, with no unit conversion. For example,
        /// PW50 with Sheath2S at spacing 1.5 gives 56.25 / 1.5 = 37.5, while Sheath2E gives 50.27 /
        /// 1.5 ≈ 33.51.
        /// </summary>
        private double TensileCapacity
        {
            get { return this.ResistanceFactor / this.HorizontalSpacing; }
        }

        [LabelAttribute("Analysis")]
        public CommonAnalysis Analysis
        {
            get { return this.analysis; }
            set { this.analysis = value; }
        }
        CommonAnalysis analysis;

        [LabelAttribute("Temperature")]
        public CommonTemperature Temperature
        {
            get { return this.temperature; }
            set { this.temperature = value; }
        }
        CommonTemperature temperature;

        [LabelAttribute("Design Life")]
        public CommonDesignLife DesignLife
        {
            get { return this.designLife; }
            set { this.designLife = value; }
        }
        CommonDesignLife designLife;

        [LabelAttribute("pH")]
        public CommonPHOption PH
        {
            get { return this.ph; }
            set { this.ph = value; }
        }
        CommonPHOption ph;

        /// <summary>
        /// Only a Static analysis carries a factor above 1; every other analysis returns 1.0
        /// whatever the temperature or design life. Under Static, the value rises with design life,
        /// and an unlisted design life gives 2.0.
        /// </summary>
        private double AnalysisRF
        {
            get
            {
                switch (this.Analysis)
                {
                    case CommonAnalysis.Static:
                        // C20 selects the lower set (1.29, 1.37, 1.38). Every other temperature
                        // falls through to the switch below; for example, Static at a non-C20
                        // temperature with Year120 gives 1.43.
                        if (this.Temperature == CommonTemperature.C20)
                        {
                            switch (this.DesignLife)
                            {
                                case CommonDesignLife.Year2:
                                    return 1.29;
                                case CommonDesignLife.Year60:
                                    return 1.37;
                                case CommonDesignLife.Year120:
                                    return 1.38;
                                default:
                                    return 2.0;
                            }
                        }
                        switch (this.DesignLife)
                        {
                            case CommonDesignLife.Year2:
                                return 1.33;
                            case CommonDesignLife.Year60:
                                return 1.41;
                            case CommonDesignLife.Year120:
                                return 1.43;
                            default:
                                return 2.0;
                        }
                    default:
                        return 1.0;
                }
            }
        }

        /// <summary>
        /// Chosen by temperature, then design life, then pH. C20 has one set of tables, and every
        /// other temperature shares the higher set under default. Within each set, Year2 and Year60
        /// have their own table, and any other design life uses the last one. An unlisted pH gives
        /// 2.0.
        /// </summary>
        private double TempRF
        {
            get
            {
                switch (this.Temperature)
                {
                    case CommonTemperature.C20:
                        if (this.DesignLife == CommonDesignLife.Year2)
                        {
                            switch (this.PH)
                            {
                                case CommonPHOption.PH4To9:
                                case CommonPHOption.PH91To95:
                                    return 1.0;
                                case CommonPHOption.PH96To11:
                                    return 1.01;
                                default:
                                    return 2.0;
                            }
                        }
                        if (this.DesignLife == CommonDesignLife.Year60)
                        {
                            switch (this.PH)
                            {
                                case CommonPHOption.PH4To9:
                                    return 1.02;
                                case CommonPHOption.PH91To95:
                                    return 1.03;
                                case CommonPHOption.PH96To11:
                                    return 1.07;
                                default:
                                    return 2.0;
                            }
                        }
                        // Reached for any design life other than Year2 and Year60, such as
                        // Year120, at C20.
                        switch (this.PH)
                        {
                            case CommonPHOption.PH4To9:
                                return 1.03;
                            case CommonPHOption.PH91To95:
                                return 1.05;
                            case CommonPHOption.PH96To11:
                                return 1.11;
                            default:
                                return 2.0;
                        }
                    // Every temperature other than C20 uses these values, which are at least as
                    // high as their C20 counterparts. For example, Year120 at pH 9.6 to 11 gives
                    // 1.25 here against 1.11 at C20.
                    default:
                        if (this.DesignLife == CommonDesignLife.Year2)
                        {
                            switch (this.PH)
                            {
                                case CommonPHOption.PH4To9:
                                case CommonPHOption.PH91To95:
                                    return 1.01;
                                case CommonPHOption.PH96To11:
                                    return 1.02;
                                default:
                                    return 2.0;
                            }
                        }
                        if (this.DesignLife == CommonDesignLife.Year60)
                        {
                            switch (this.PH)
                            {
                                case CommonPHOption.PH4To9:
                                    return 1.06;
                                case CommonPHOption.PH91To95:
                                    return 1.1;
                                case CommonPHOption.PH96To11:
                                    return 1.14;
                                default:
                                    return 2.0;
                            }
                        }
                        switch (this.PH)
                        {
                            case CommonPHOption.PH4To9:
                                return 1.15;
                            case CommonPHOption.PH91To95:
                                return 1.17;
                            case CommonPHOption.PH96To11:
                                return 1.25;
                            default:
                                return 2.0;
                        }
                }
            }
        }

        /// <summary>
        /// Chosen by particle size, then product. Finer fills give lower values: 1.05 for most
        /// products, or 1.1 for PW27. Coarse gravel splits the products between 1.05 and 1.1. Any
        /// other particle size, including MistoGranular, uses the default table, which ranges from
        /// 1.05 to 1.1.
        /// </summary>
        private double ParticleSizeRF
        {
            get
            {
                switch (this.ParticleSize)
                {
                    case ParticleSizeType.SiltySand:
                    case ParticleSizeType.ConcreteSand:
                        switch (this.ParaWebModel)
                        {
                            case ParaWebProduct.PW30:
                            case ParaWebProduct.PW40:
                            case ParaWebProduct.PW50:
                            case ParaWebProduct.PW70:
                            case ParaWebProduct.PW75:
                            case ParaWebProduct.PW100:
                            case ParaWebProduct.PW36:
                            case ParaWebProduct.PW375:
                            case ParaWebProduct.PW45:
                            case ParaWebProduct.PW54:
                            case ParaWebProduct.PW63:
                                return 1.05;
                            case ParaWebProduct.PW27:
                                return 1.1;
                            default:
                                return 2.0;
                        }
                    case ParticleSizeType.CoarseGravel:
                        switch (this.ParaWebModel)
                        {
                            case ParaWebProduct.PW50:
                            case ParaWebProduct.PW70:
                            case ParaWebProduct.PW75:
                            case ParaWebProduct.PW100:
                            case ParaWebProduct.PW54:
                            case ParaWebProduct.PW63:
                                return 1.05;
                            case ParaWebProduct.PW30:
                            case ParaWebProduct.PW40:
                            case ParaWebProduct.PW27:
                            case ParaWebProduct.PW36:
                            case ParaWebProduct.PW375:
                            case ParaWebProduct.PW45:
                                return 1.1;
                            default:
                                return 2.0;
                        }
                    default:
                        switch (this.ParaWebModel)
                        {
                            case ParaWebProduct.PW50:
                            case ParaWebProduct.PW70:
                                return 1.05;
                            case ParaWebProduct.PW100:
                            case ParaWebProduct.PW63:
                                return 1.06;
                            case ParaWebProduct.PW30:
                            case ParaWebProduct.PW40:
                                return 1.07;
                            case ParaWebProduct.PW27:
                            case ParaWebProduct.PW36:
                            case ParaWebProduct.PW375:
                                return 1.1;
                            case ParaWebProduct.PW75:
                            case ParaWebProduct.PW45:
                            case ParaWebProduct.PW54:
                                return 1.08;
                            default:
                                return 2.0;
                        }
                }
            }
        }

        /// <summary>
        /// Depends only on design life: Year2 gives 1.0, Year60 gives 1.02, and any other design
        /// life gives 1.05.
        /// </summary>
        private double DegradationRF
        {
            get
            {
                if (this.DesignLife != CommonDesignLife.Year2)
                {
                    if (this.DesignLife == CommonDesignLife.Year60)
                    {
                        return 1.02;
                    }
                    return 1.05;
                }
                return 1.0;
            }
        }

        /// <summary>
        /// Starts at 1, so as initialized it leaves the OverallRF product unchanged.
        /// </summary>
        double otherReductionFactor = 1d;

        /// <summary>
        /// Product of the five factors, so raising any one of them lowers the factored capacity.
        /// For example, Static, C20, Year60, pH 4 to 9, ConcreteSand and PW50 give 1.37 × 1 × 1.02
        /// × 1.05 × 1.02 ≈ 1.4966.
        /// </summary>
        private double OverallRF
        {
            get
            {
                return this.AnalysisRF * this.otherReductionFactor * this.TempRF * this.ParticleSizeRF * this.DegradationRF;
            }
        }

        /// <summary>
        /// Formats the combined factor with 4 passed to FormatValue.
        /// </summary>
        [LabelAttribute("Overall Reduction Factor")]
        public string OverallRFDisplay
        {
            get { return UnitHelper.FormatValue(this.OverallRF, 4); }
        }

        /// <summary>
        /// Passes the raw capacity through ConvertToUnitSystem with the stored unit system, then
        /// divides it by OverallRF.
        /// </summary>
        private double FactoredTensileCapacity
        {
            get { return UnitHelper.ConvertToUnitSystem(this.TensileCapacity, this.unitSystem) / this.OverallRF; }
        }

        /// <summary>
        /// IsFofSDependent is passed along with the factored value and the unit system, so the
        /// display depends on that flag as well as on the number.
        /// </summary>
        [LabelAttribute("Factored Tensile Capacity")]
        public string FactoredTensileCapacityDisplay
        {
            get
            {
                return UnitHelper.FormatFactoredWithUnit(this.FactoredTensileCapacity, this.IsFofSDependent, this.unitSystem);
            }
        }

        /// <summary>
        /// Copied into the calculated properties as foSDependent and passed to the factored
        /// capacity display.
        /// </summary>
        [LabelAttribute("F of S Dependent")]
        public bool IsFofSDependent
        {
            get { return this.isFofSDependent; }
            set { this.isFofSDependent = value; }
        }
        bool isFofSDependent;

        /// <summary>
        /// Always true; there is no setter, so face anchorage cannot be turned off through this
        /// property.
        /// </summary>
        [LabelAttribute("Face Anchorage")]
        public bool Anchorage
        {
            get { return true; }
        }

        /// <summary>
        /// Initialize maps Distributed to IntegrationOption.Average; every other value maps to
        /// IntegrationOption.Point.
        /// </summary>
        [LabelAttribute("Force Distribution")]
        public ForceDistributionType ForceDistribution
        {
            get { return this.forceDistribution; }
            set { this.forceDistribution = value; }
        }
        ForceDistributionType forceDistribution;
		
	    /// <summary>
	    /// Passed through unchanged in Initialize. The setter accepts any double, including values
	    /// other than 0 and 1.
	    /// </summary>
	    [LabelAttribute("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
        public double ForceOrientation
        {
            get { return this.forceOrientation; }
            set { this.forceOrientation = value; }
        }
        double forceOrientation;

        /// <summary>
        /// Fixed at 2.0 and passed as the surface area factor in Initialize.
        /// </summary>
        [LabelAttribute("Surface Area Factor")]
        public double SurfaceAreaFactor {
            get { return 2.0; }
        }

        /// <summary>
        /// Appends psf for the Imperial unit system and kPa for any other system. The number is the
        /// field's own ToString and goes through no unit conversion here.
        /// </summary>
        [LabelAttribute("Interface Adhesion")]
        public string InterfaceAdhesionDisplay {
            get {
                string result = this.interfaceAdhesion.ToString();
                if (this.unitSystem == UnitSystem.Imperial)
                {
                    result += " psf";
                }
                else
                {
                    result += " kPa";
                }

                return result;
            }
        }
        /// <summary>
        /// Double field that starts at 0. Both the display above and Initialize read it directly.
        /// </summary>
        double interfaceAdhesion;

        #endregion

        #region Methods
        
        /// <summary>
        /// Reads every derived property once, at the time of the call, and stores the results in a
        /// fresh GeosyntheticCalculatedProperties. Inputs changed afterward reach SetProperties
        /// only if Initialize runs again.
        /// </summary>
        public void Initialize()
        {
            GeosyntheticCalculatedProperties props = new GeosyntheticCalculatedProperties();

            props.foSDependent = this.IsFofSDependent;

            IntegrationOption option;
            if (this.ForceDistribution == ForceDistributionType.Distributed)
                option = IntegrationOption.Average;
            else
                option = IntegrationOption.Point;

            props.integrationOption = option;

            // The capacity is sent converted but not yet divided, and OverallRF travels beside it
            // as its own reduction factor. This differs from FactoredTensileCapacity, which
            // applies the division itself.
            props.tensileCapacityReductionFactor = this.OverallRF;
            props.tensileCapacity = UnitHelper.ConvertToUnitSystem(this.TensileCapacity, this.unitSystem);
            props.surfaceAreaFactor = this.SurfaceAreaFactor;
            props.interfaceAdhesion = this.interfaceAdhesion;
            props.forceOrientation = this.ForceOrientation;
	        props.pulloutReductionFactor = this.ResRF;
            props.faceAnchorage = this.Anchorage;
            // In degrees, as produced by InterfaceShearAngle.
            props.interfaceShearAngle = this.InterfaceShearAngle;

            // Hands the filled properties to SetProperties as the last step, after every field has
            // been assigned.
            SetProperties(props);
        }
	
        #endregion
    }
}
