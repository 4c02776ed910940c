/*
 * Models a geogrid reinforcement whose design strength comes from tables keyed by product, soil
 * group, design life and pH range, and passes those values to the base Geosynthetic. The
 * user-facing properties choose table rows, and private properties look up the tensile capacity
 * and the partial reduction factors and combine them. The display properties format the results
 * for the unit system captured at construction. Initialize packs everything into a
 * GeosyntheticCalculatedProperties object and hands it to SetProperties, so it must run after the
 * inputs are set.
 */
using System;
using Ixtador;
using Ixtador.Slope.Reinforcement;

namespace Weltavex
{
    [LabelAttribute("Fortrac® MDT Geogrids (EBGEO 2010)")]
	public class FortracMDT : Ixtador.Slope.Reinforcement.Geosynthetic
	{
        /// <summary>
        /// Enum fields are not set here, so they start at each enum's first member: the 35 product,
        /// Sand, Year1 and FillMaterial. The angle of 0 makes the derived interface shear angle 0
        /// until the user enters one.
        /// </summary>
        public FortracMDT()
        {
            // The unit system is read once, so a later change to the default does not affect an
            // existing instance.
            unitSystem = UnitDisplay.GetDefaultUnitSystem();
            InternalFrictionAngle = 0;
            PulloutCoefficient = 0.9;
            ForceOrientation = 0;
            ResRF = 1.0;
        }

        private UnitSystem unitSystem;
        private FortracMDTProduct fortracMDTModel;
        private MDTSoilGroup soilGroup;
        private double internalFrictionAngle;
        private double pulloutCoefficient;
        private double resRF;
        private MDTDesignLife designLife;
        private MDTpHrange pHRange;
        private bool faceAnchorage;
        /// <summary>
        /// Both embedment factors start at 1.0 and are only read by OverallReductionFactor, so they
        /// leave the product unchanged unless altered.
        /// </summary>
        private double embedmentTypeFactor = 1.0;
        private double embedmentFactorInput = 1.0;
        private bool isFofSDependent;
        private ForceDistributionType forceDistribution;
        private double forceOrientation;
        private double interfaceAdhesion;

        [LabelAttribute("Fortrac® T Product")]
		public FortracMDT.FortracMDTProduct FortracMDTModel
		{
			get
			{
				return this.fortracMDTModel;
			}
			set
			{
				this.fortracMDTModel = value;
			}
		}
			
		[LabelAttribute("Particle Size")]
		public FortracMDT.MDTSoilGroup SoilGroup
		{
			get
			{
				return this.soilGroup;
			}
			set
			{
				this.soilGroup = value;
			}
		}

		[LabelAttribute("Internal Friction Angle of the Soil Structure (°)")]
		public double InternalFrictionAngle
		{
			get
			{
				return this.internalFrictionAngle;
			}
			set
			{
				this.internalFrictionAngle = value;
			}
		}

		[LabelAttribute("Pullout Coefficient")]
		public double PulloutCoefficient
		{
			get
			{
				return this.pulloutCoefficient;
			}
			set
			{
				this.pulloutCoefficient = value;
			}
		}

		/// <summary>
		/// Derives the interface angle as atan(coefficient × tan φ), converting degrees to radians
		/// and back. For φ = 30° and coefficient 0.9: tan 30° ≈ 0.5774, × 0.9 ≈ 0.5196, atan ≈
		/// 27.45°.
		/// </summary>
		private double InterfaceShearAngle
		{
			get
			{
				double radians = this.InternalFrictionAngle * Math.PI / 180.0;
				return Math.Atan(this.PulloutCoefficient * Math.Tan(radians)) * (180.0 / Math.PI);
			}
		}

		[LabelAttribute("Interface Shear Angle (°)")]
		public string InterfaceShearAngleDisplay
		{
			get
			{
				// Rounds for display only; Initialize passes the unrounded angle.
				return UnitHelper.FormatValue(this.InterfaceShearAngle, 2);
			}
		}

		[LabelAttribute("Pullout Resistance Reduction Factor")]
		public double ResRF
		{
			get
			{
				return this.resRF;
			}
			set
			{
				this.resRF = value;
			}
		}

		[LabelAttribute("Design Life")]
		public FortracMDT.MDTDesignLife DesignLife
		{
			get
			{
				return this.designLife;
			}
			set
			{
				this.designLife = value;
			}
		}

		[LabelAttribute("pH")]
		public FortracMDT.MDTpHrange PH
		{
			get
			{
				return this.pHRange;
			}
			set
			{
				this.pHRange = value;
			}
		}

		[LabelAttribute("Face Anchorage")]
		public bool Anchorage
		{
			get
			{
				return this.faceAnchorage;
			}
			set
			{
				this.faceAnchorage = value;
			}
		}

		[LabelAttribute("Tensile Capacity")]
		public string TensileCapacityDisplay
		{
			get
			{
				// Formats the raw table value; the conversion to display units is left to
				// FormatTensileCapacity.
				return UnitDisplay.FormatTensileCapacity(this.TensileCapacity, this.unitSystem);
			}
		}

		/// <summary>
		/// Looks up the product's tensile capacity in base units. Callers convert it with
		/// ToDisplayUnits before using or dividing it.
		/// </summary>
		private double TensileCapacity
		{
			get 
			{
				switch (this.FortracMDTModel)
				{
					case FortracMDTProduct.Fortrac35MDT: return 35;
					case FortracMDTProduct.Fortrac55MDT: return 55;
					case FortracMDTProduct.Fortrac80MDT: return 80;
					case FortracMDTProduct.Fortrac110MDT: return 110;
					case FortracMDTProduct.Fortrac150MDT: return 150;
					case FortracMDTProduct.Fortrac200MDT: return 200;
					case FortracMDTProduct.Fortrac300MDT: return 300;
					case FortracMDTProduct.Fortrac400MDT: return 400;
					case FortracMDTProduct.Fortrac600MDT: return 600;
					case FortracMDTProduct.Fortrac800MDT: return 800;
					case FortracMDTProduct.Fortrac1000MDT:return 1000;
					default: return 2;
				}
			}
		}
        
		/// <summary>
		/// Creep factor depends only on design life and rises with it, from 1.32 at one year to 1.4
		/// at 120 years.
		/// </summary>
		private double CreepReductionFactor
		{
			get
			{
                switch (this.DesignLife)
                {
                    case MDTDesignLife.Year1: return 1.32;
                    case MDTDesignLife.Year5: return 1.35;
                    case MDTDesignLife.Year10: return 1.36;
                    case MDTDesignLife.Year60: return 1.39;
                    case MDTDesignLife.Year120: return 1.4;
                    default: return 2;
                }
			}
		}

		/// <summary>
		/// Picks one of three tables by soil group, then the row by product. The final else covers
		/// CrushedGravel, so the three soil groups each have their own table. Example: the 80
		/// product in SandyGravel gives 1.18.
		/// </summary>
		private double InstallationDamageFactor
		{
			get
			{
                if (this.SoilGroup == FortracMDT.MDTSoilGroup.Sand)
                {
                    switch (this.FortracMDTModel)
					{
                        case FortracMDTProduct.Fortrac35MDT: return 1.24;
                        case FortracMDTProduct.Fortrac55MDT: return 1.18;
                        case FortracMDTProduct.Fortrac80MDT: return 1.11;
                        case FortracMDTProduct.Fortrac110MDT: return 1.02;
                        case FortracMDTProduct.Fortrac150MDT: return 1.02;
                        case FortracMDTProduct.Fortrac200MDT: return 1.02;
                        case FortracMDTProduct.Fortrac300MDT: return 1.03;
                        case FortracMDTProduct.Fortrac400MDT: return 1.05;
                        case FortracMDTProduct.Fortrac600MDT: 
                        case FortracMDTProduct.Fortrac800MDT: 
                        case FortracMDTProduct.Fortrac1000MDT: return 1.06;
                        default: return 2;
					}
                }
                else if (this.SoilGroup == FortracMDT.MDTSoilGroup.SandyGravel)
                {
                    switch (this.FortracMDTModel)
					{
                        case FortracMDTProduct.Fortrac35MDT: return 1.31;
                        case FortracMDTProduct.Fortrac55MDT: return 1.25;
                        case FortracMDTProduct.Fortrac80MDT: return 1.18;
                        case FortracMDTProduct.Fortrac110MDT:
                        case FortracMDTProduct.Fortrac150MDT: return 1.09;
                        case FortracMDTProduct.Fortrac200MDT: return 1.08;
                        case FortracMDTProduct.Fortrac300MDT: return 1.07;
                        case FortracMDTProduct.Fortrac400MDT: return 1.05;
                        case FortracMDTProduct.Fortrac600MDT: 
                        case FortracMDTProduct.Fortrac800MDT: 
                        case FortracMDTProduct.Fortrac1000MDT: return 1.04;
                        default: return 2;
					}
                }
                else
			    {
                    switch (this.FortracMDTModel)
					{
                        case FortracMDTProduct.Fortrac35MDT: return 1.35;
                        case FortracMDTProduct.Fortrac55MDT: return 1.31;
                        case FortracMDTProduct.Fortrac80MDT: return 1.24;
                        case FortracMDTProduct.Fortrac110MDT: return 1.15;
                        case FortracMDTProduct.Fortrac150MDT: return 1.14;
                        case FortracMDTProduct.Fortrac200MDT:
                        case FortracMDTProduct.Fortrac300MDT: return 1.12;
                        case FortracMDTProduct.Fortrac400MDT: return 1.06;
                        case FortracMDTProduct.Fortrac600MDT: 
                        case FortracMDTProduct.Fortrac800MDT: 
                        case FortracMDTProduct.Fortrac1000MDT: return 1.02;
                        default: return 2;
					}
                }
			}
		}
        
		/// <summary>
		/// MDTpHrange has the single member FillMaterial, which gives 1.03.
		/// </summary>
		private double EnvironmentalFactor
		{
            get
			{
                if (this.PH == MDTpHrange.FillMaterial)
					return 1.03;
				return 2;
			}
		}

		/// <summary>
		/// Multiplies the partial factors. Example: Year60 (1.39) × Sand with the 110 product
		/// (1.02) × 1.0 × 1.03 × 1.0 ≈ 1.4603.
		/// </summary>
		private double OverallReductionFactor
		{
            get
			{
				return this.CreepReductionFactor * this.InstallationDamageFactor * this.embedmentTypeFactor * this.EnvironmentalFactor * this.embedmentFactorInput;
			}
		}

		[LabelAttribute("Overall Reduction Factor")]
		public string OverallRFDisplay
		{
			get
			{
                // Shows four decimals, so the example above displays as 1.4603.
                return UnitHelper.FormatValue(this.OverallReductionFactor, 4);
			}
		}
        
		/// <summary>
		/// Divides the converted capacity by the overall factor. With the example factor, a raw
		/// value of 110 becomes about 75.33 before the unit conversion is applied.
		/// </summary>
		private double FactoredTensileCapacity
		{
            get
			{
                return UnitDisplay.ToDisplayUnits(this.TensileCapacity, this.unitSystem) / this.OverallReductionFactor;
            }
		}

		[LabelAttribute("Factored Tensile Capacity")]
		public string FactoredTensileCapacityDisplay
		{
            get
                {
                    // The F of S flag is passed along so the formatter can present the factored
                    // capacity accordingly.
                    return UnitDisplay.FormatFactoredCapacity(this.FactoredTensileCapacity, this.IsFofSDependent, this.unitSystem);
			}
		}

		[LabelAttribute("F of S Dependent")]
		public bool IsFofSDependent
		{
			get
			{
                return this.isFofSDependent;
			}
			set
			{
				this.isFofSDependent = value;
			}
		}
        
		[LabelAttribute("Force Distribution")]
		public ForceDistributionType ForceDistribution
		{
			get
			{
                return this.forceDistribution;
			}
			set
			{
				this.forceDistribution = value;
			}
		}

		[LabelAttribute("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
		public double ForceOrientation
		{
			get
			{
                return this.forceOrientation;
			}
			set
			{
				this.forceOrientation = value;
			}
		}

		[LabelAttribute("Interface Adhesion")]
		public string InterfaceAdhesionDisplay
		{
			get
			{
                // The unit suffix is chosen by the unit system captured at construction, with one
                // resource for Metric and another for everything else.
                string unit = this.unitSystem == UnitSystem.Metric ? ResourceDecoder.DecodeString("", 63150) : ResourceDecoder.DecodeString("", 59398);
                // Uses the default ToString of the stored number with no rounding, unlike the
                // other displays that go through FormatValue.
                return this.interfaceAdhesion.ToString() + unit;
            }
		}

		[LabelAttribute("Surface Area Factor")]
		public double SurfaceAreaFactor
		{
            get
			{
                // A constant 2 that Initialize passes as the surface area factor.
                return 2;
            }
		}
        
		/// <summary>
		/// Takes a snapshot of the current inputs and derived values. Any property change
		/// afterwards needs another call before the base class sees it.
		/// </summary>
		public void Initialize()
		{
			GeosyntheticCalculatedProperties cpsProperties = new GeosyntheticCalculatedProperties();
            cpsProperties.foSDependent = this.IsFofSDependent;
            // Only Concentrated maps to point integration, and every other distribution type maps
            // to Average.
            cpsProperties.integrationOption = this.ForceDistribution == ForceDistributionType.Concentrated ? IntegrationOption.Point : IntegrationOption.Average;
            cpsProperties.faceAnchorage = this.Anchorage;
            cpsProperties.surfaceAreaFactor = this.SurfaceAreaFactor;
            cpsProperties.interfaceShearAngle = this.InterfaceShearAngle;
            cpsProperties.pulloutReductionFactor = this.ResRF;
            cpsProperties.forceOrientation = this.ForceOrientation;
            // Capacity goes out in display units, matching FactoredTensileCapacity, while the
            // reduction factor goes out separately and undivided.
            cpsProperties.tensileCapacity = UnitDisplay.ToDisplayUnits(this.TensileCapacity, this.unitSystem);
            cpsProperties.tensileCapacityReductionFactor = this.OverallReductionFactor;
            cpsProperties.interfaceAdhesion = this.interfaceAdhesion;

            // Hands the assembled values to the base class, which does the stability calculation
            // with them.
            this.SetProperties(cpsProperties);
        }

		/// <summary>
		/// Members are declared in ascending strength, matching the order of the capacity and
		/// damage-factor switches. Each label is the text shown for that choice.
		/// </summary>
		public enum FortracMDTProduct
		{
			[LabelAttribute("Fortrac 35 MDT")]
            Fortrac35MDT,

			[LabelAttribute("Fortrac 55 MDT")]
            Fortrac55MDT,

			[LabelAttribute("Fortrac 80 MDT")]
			Fortrac80MDT,

			[LabelAttribute("Fortrac 110 MDT")]
			Fortrac110MDT,

			[LabelAttribute("Fortrac 150 MDT")]
			Fortrac150MDT,

			[LabelAttribute("Fortrac 200 MDT")]
			Fortrac200MDT,

			[LabelAttribute("Fortrac R 300/50-30 MDT")]
			Fortrac300MDT,

			[LabelAttribute("Fortrac R 400/50-30 MDT")]
			Fortrac400MDT,

			[LabelAttribute("Fortrac R 600/50/30 MDT")]
			Fortrac600MDT,

            [LabelAttribute("Fortrac R 800/100-30 MDT")]
            Fortrac800MDT,

			[LabelAttribute("Fortrac R 1000/100-30 MDT")]
			Fortrac1000MDT
		}
 
		/// <summary>
		/// Explicit values 0 to 4 fix each design life's underlying integer independently of
		/// declaration order.
		/// </summary>
		public enum MDTDesignLife
		{
			[LabelAttribute("1 year")]
			Year1 = 0,

			[LabelAttribute("5 years")]
			Year5 = 1,

			[LabelAttribute("10 years")]
			Year10 = 2,

			[LabelAttribute("60 years")]
			Year60 = 3,

			[LabelAttribute("120 years")]
			Year120 = 4
		}

		/// <summary>
		/// The selected group picks which installation-damage table applies.
		/// </summary>
		public enum MDTSoilGroup
		{
			[LabelAttribute("Sand 0/2 mm")]
			Sand,

			[LabelAttribute("Sandy Gravel 0/63 mm")]
			SandyGravel,

            [LabelAttribute("Crushed Gravel 0/63 mm")]
            CrushedGravel
		}

		/// <summary>
		/// With only one member, EnvironmentalFactor always resolves to 1.03 for declared values.
		/// </summary>
		public enum MDTpHrange
		{
			[LabelAttribute("4 <= pH <= 12.5")]
            FillMaterial
		}
	}
}
