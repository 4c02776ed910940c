/*
 * Describes one geogrid reinforcement product for slope analysis: the product, soil and loading
 * options set by the user become reduction factors and capacities, which the string properties
 * format for display. Private computed properties chain together. Product and particle size pick a
 * load factor, soil temperature picks a creep factor, and their product divides the converted
 * tensile capacity. Initialize copies the current values into a GeosyntheticCalculatedProperties
 * struct and hands it to the base class. It reflects only settings made before the call, so later
 * changes need another call.
 */
using System;
using Ixtador;
using Ixtador.Slope.Reinforcement;

namespace Lanvizo
{
	[Label("RE Geogrids (Africa, Asia, Australia, Europe)")]
	public class REGrid : Geosynthetic
	{
		public enum REGridProduct
		{
			RE520,
			RE540,
			RE560,
			RE570,
			RE580
		}

		/// <summary>
		/// Each value selects one factor in SoilTempRF.
		/// </summary>
		public enum Temperature
		{
			[Label("10°C (Mild Climates)")]
			C10,
			[Label("20°C (Warm Climates)")]
			C20,
			[Label("30°C (Hot Climates)")]
			C30
		}

		/// <summary>
		/// Combined with GridModel to pick the factor in NominalTensileLoadRF.
		/// </summary>
		public enum ParticleSizeType
		{
			[Label("< 2 mm")]
			PS2mm,
			[Label("< 37.5 mm")]
			PS375mm,
			[Label("< 75 mm")]
			PS75mm,
			[Label("< 125 mm")]
			PS125mm
		}

		/// <summary>
		/// Initialize maps Distributed to averaged integration and any other value to point
		/// integration.
		/// </summary>
		public enum ForceDistributionType
		{
			Distributed,
			Concentrated
		}

		public enum REDesignLife
		{
			[Label("120 years")]
			Year120
		}

		private REGrid.REGridProduct gridModel;
		private REGrid.ParticleSizeType particleSize;
		private double internalFrictionAngle;
		private double pulloutCoefficient;
		private double pulloutResistanceRF;
		private REGrid.Temperature soilTemp;
		private REGrid.REDesignLife designLife;
		private bool anchorage;
		private bool isFofSDependent;
		private REGrid.ForceDistributionType forceDistribution;
		private double forceOrientation;
		private double interfaceAdhesion;
		/// <summary>
		/// These three multipliers start at 1.0 and no member of this class changes them, so in
		/// OverallRFValue each contributes a factor of one.
		/// </summary>
		private double partialFactorOfSafety = 1.0;
		private double environmentalRF = 1.0;
		private double unitWeightRF = 1.0;
		/// <summary>
		/// Read once in the constructor; every conversion and unit label in this class uses this
		/// captured value.
		/// </summary>
		private UnitSystem unitSystem;

		[Label("RE500 Series Product")]
		public REGrid.REGridProduct GridModel
		{
			get
			{
				return this.gridModel;
			}
			set
			{
				this.gridModel = value;
			}
		}

		[Label("Particle Size")]
		public REGrid.ParticleSizeType ParticleSize
		{
			get
			{
				return this.particleSize;
			}
			set
			{
				this.particleSize = value;
			}
		}

		[Label("Internal Friction Angle of the Soil Structure (°)")]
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

		[Label("Pullout Coefficient")]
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

		[Label("Pullout Resistance Reduction Factor")]
		public double PulloutResistanceRF
		{
			get
			{
				return this.pulloutResistanceRF;
			}
			set
			{
				this.pulloutResistanceRF = value;
			}
		}

		[Label("Temperature")]
		public REGrid.Temperature SoilTemp
		{
			get
			{
				return this.soilTemp;
			}
			set
			{
				this.soilTemp = value;
			}
		}

		[Label("Design Life")]
		public REGrid.REDesignLife DesignLife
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

		[Label("Face Anchorage")]
		public bool Anchorage
		{
			get
			{
				return this.anchorage;
			}
			set
			{
				this.anchorage = value;
			}
		}

		[Label("F of S Dependent")]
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

		[Label("Force Distribution")]
		public REGrid.ForceDistributionType ForceDistribution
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

		/// <summary>
		/// Passed through unchanged by Initialize; the range given in the label is not enforced
		/// here.
		/// </summary>
		[Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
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

		/// <summary>
		/// Converts the friction angle to radians, scales its tangent by the pullout coefficient
		/// and converts the arctangent back to degrees. For 30° and the default coefficient 0.8:
		/// tan 30° = 0.5774, times 0.8 = 0.4619, arctangent = 24.79°. With the default angle of 0
		/// the result is 0°.
		/// </summary>
		private double InterfaceShearAngleValue
		{
			get
			{
				double radian = this.internalFrictionAngle * Math.PI / 180.0;
				return Math.Atan(this.pulloutCoefficient * Math.Tan(radian)) * 180.0 / Math.PI;
			}
		}

		[Label("Interface Shear Angle (°)")]
		public string InterfaceShearAngleDisplay
		{
			get
			{
				return GridCalculations.FormatValue(this.InterfaceShearAngleValue, 2U);
			}
		}

		/// <summary>
		/// C30 and any value outside the enum fall to the default branch.
		/// </summary>
		private double SoilTempRF
		{
			get
			{
				switch (this.SoilTemp)
				{
				case REGrid.Temperature.C10:
					return 1.9313;
				case REGrid.Temperature.C20:
					return 2.1037;
				default:
					return 2.3202;
				}
			}
		}

		/// <summary>
		/// Looks up a factor by particle size, then by product. For each product the factor never
		/// drops as the particle size class grows, starting at 1.0 for the finest class. Any
		/// GridModel value outside the enum yields 2.0.
		/// </summary>
		private double NominalTensileLoadRF
		{
			get
			{
				if (this.ParticleSize == REGrid.ParticleSizeType.PS2mm)
				{
					switch (this.GridModel)
					{
					case REGrid.REGridProduct.RE520:
					case REGrid.REGridProduct.RE540:
					case REGrid.REGridProduct.RE560:
					case REGrid.REGridProduct.RE570:
					case REGrid.REGridProduct.RE580:
						return 1.0;
					default:
						return 2.0;
					}
				}
				if (this.ParticleSize == REGrid.ParticleSizeType.PS375mm)
				{
					switch (this.GridModel)
					{
					case REGrid.REGridProduct.RE520:
					case REGrid.REGridProduct.RE540:
					case REGrid.REGridProduct.RE560:
					case REGrid.REGridProduct.RE570:
						return 1.07;
					case REGrid.REGridProduct.RE580:
						return 1.0;
					default:
						return 2.0;
					}
				}
				else
				{
					if (this.ParticleSize == REGrid.ParticleSizeType.PS75mm)
					{
						switch (this.GridModel)
						{
						case REGrid.REGridProduct.RE520:
							return 1.25;
						case REGrid.REGridProduct.RE540:
							return 1.2;
						case REGrid.REGridProduct.RE560:
							return 1.15;
						case REGrid.REGridProduct.RE570:
							return 1.12;
						case REGrid.REGridProduct.RE580:
							return 1.06;
						}
					}
					else
					{
						// Reached for PS125mm and for any particle size value outside the enum.
						switch (this.GridModel)
						{
						case REGrid.REGridProduct.RE520:
							return 1.48;
						case REGrid.REGridProduct.RE540:
							return 1.36;
						case REGrid.REGridProduct.RE560:
							return 1.25;
						case REGrid.REGridProduct.RE570:
							return 1.19;
						case REGrid.REGridProduct.RE580:
							return 1.12;
						}
					}
					return 2.0;
				}
			}
		}

		[Label("Tensile Capacity")]
		public string TensileCapacityDisplay
		{
			get
			{
				return GridCalculations.TensileCapacityText(this.TensileCapacity, this.unitSystem);
			}
		}

		/// <summary>
		/// Base capacity per product, before conversion by GridCalculations.ToDisplayUnits.
		/// </summary>
		private double TensileCapacity
		{
			get
			{
				switch (this.GridModel)
				{
				case REGrid.REGridProduct.RE520:
					return 52.8;
				case REGrid.REGridProduct.RE540:
					return 64.5;
				case REGrid.REGridProduct.RE560:
					return 88.7;
				case REGrid.REGridProduct.RE570:
					return 118.4;
				case REGrid.REGridProduct.RE580:
					return 137.3;
				default:
					return 2.0;
				}
			}
		}

		/// <summary>
		/// Product of all reduction factors. Example: C20, PS75mm and RE560 give 2.1037 × 1.15 × 1
		/// × 1 × 1 = 2.4193.
		/// </summary>
		private double OverallRFValue
		{
			get
			{
				return this.SoilTempRF * this.NominalTensileLoadRF * this.partialFactorOfSafety * this.environmentalRF * this.unitWeightRF;
			}
		}

		[Label("Overall Reduction Factor")]
		public string OverallRFDisplay
		{
			get
			{
				return GridCalculations.FormatValue(this.OverallRFValue, 4U);
			}
		}

		/// <summary>
		/// Divides the converted base capacity by the overall factor; for RE560 in the example
		/// above, the converted 88.7 is divided by 2.4193.
		/// </summary>
		private double FactoredTensileCapacity
		{
			get
			{
				return GridCalculations.ToDisplayUnits(this.TensileCapacity, this.unitSystem) / this.OverallRFValue;
			}
		}

		[Label("Factored Tensile Capacity")]
		public string FactoredTensileCapacityDisplay
		{
			get
			{
				return GridCalculations.FactoredCapacityText(this.FactoredTensileCapacity, this.IsFofSDependent, this.unitSystem);
			}
		}

		/// <summary>
		/// Appends psf or kPa directly to the default ToString text of the adhesion value, with no
		/// space between them.
		/// </summary>
		[Label("Interface Adhesion")]
		public string InterfaceAdhesionDisplay
		{
			get
			{
				string adhesion = this.interfaceAdhesion.ToString();
				string unit = (this.unitSystem == UnitSystem.Imperial) ? "psf" : "kPa";
				return adhesion + unit;
			}
		}

		/// <summary>
		/// Constant 2.0 regardless of product; forwarded to the base class by Initialize.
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
		/// Captures the unit system and sets starting values: zero friction angle, pullout
		/// coefficient 0.8, pullout reduction factor 1.0 and axial force orientation.
		/// </summary>
		public REGrid()
		{
			this.unitSystem = GridCalculations.GetUnitSystem();
			this.internalFrictionAngle = 0.0;
			this.pulloutCoefficient = 0.8;
			this.pulloutResistanceRF = 1.0;
			this.forceOrientation = 0.0;
		}

		public void Initialize()
		{
			GeosyntheticCalculatedProperties calculatedProperties = default(GeosyntheticCalculatedProperties);
			calculatedProperties.foSDependent = this.IsFofSDependent;
			calculatedProperties.integrationOption = (this.ForceDistribution != REGrid.ForceDistributionType.Distributed) ? IntegrationOption.Point : IntegrationOption.Average;
			calculatedProperties.interfaceShearAngle = this.InterfaceShearAngleValue;
			calculatedProperties.faceAnchorage = this.Anchorage;
			calculatedProperties.forceOrientation = this.ForceOrientation;
			calculatedProperties.tensileCapacityReductionFactor = this.OverallRFValue;
			calculatedProperties.pulloutReductionFactor = this.PulloutResistanceRF;
			// Stores the converted capacity, not the factored one; the reduction factor travels
			// separately in tensileCapacityReductionFactor.
			calculatedProperties.tensileCapacity = GridCalculations.ToDisplayUnits(this.TensileCapacity, this.unitSystem);
			calculatedProperties.interfaceAdhesion = this.interfaceAdhesion;
			calculatedProperties.surfaceAreaFactor = this.SurfaceAreaFactor;
			base.SetProperties(calculatedProperties);
		}
	}
}
