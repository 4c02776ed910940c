/*
 * Models a geogrid reinforcement product: user-set properties for product, fill, particle size and
 * design conditions drive table lookups that give a nominal tensile capacity, a pullout
 * coefficient and several reduction factors. OverallRF multiplies those factors, and the display
 * properties turn the derived values into formatted strings in the unit system read at
 * construction. Initialize copies the capacity, the combined reduction factor, the interface shear
 * angle and the plain settings into a GeosyntheticCalculatedProperties object and hands it to
 * SetProperties. Initialize reads whatever values the properties hold when it runs, so it should
 * be called after they are set.
 */
using System;
using Ixtador;
using Ixtador.Slope.Reinforcement;

namespace Norrovan
{
	[Label("ParaGrid/ParaDrain GeoGrid")]
	public class ParaGrid : Geosynthetic
	{
		public enum ParaGridDesignLife
		{
			[Label("60 years")]
			Year60,
			[Label("120 years")]
			Year120
		}

		public enum ParaGridProduct
		{
			[Label("ParaGrid 30")]
			PG30,
			[Label("ParaGrid 40")]
			PG40,
			[Label("ParaGrid 50")]
			PG50,
			[Label("ParaGrid 65")]
			PG65,
			[Label("ParaGrid 80")]
			PG80,
			[Label("ParaGrid 90")]
			PG90,
			[Label("ParaGrid 100")]
			PG100,
			[Label("ParaGrid 110")]
			PG110,
			[Label("ParaGrid 120")]
			PG120,
			[Label("ParaGrid 135")]
			PG135,
			[Label("ParaGrid 150")]
			PG150,
			[Label("ParaGrid 160")]
			PG160,
			[Label("ParaGrid 175")]
			PG175,
			[Label("ParaGrid 200")]
			PG200
		}

		public enum ParticleSizeType
		{
			[Label("0.15 mm (Silty Sand)")]
			SiltySand,
			[Label("0.70 mm (Concrete Sand)")]
			ConcreteSand,
			[Label("13 mm (Coarse Gravel)")]
			CoarseGravel
		}

		/// <summary>
		/// Assigned only in the constructor; it drives both the capacity conversion and the unit
		/// suffixes in the display strings.
		/// </summary>
		private UnitSystem selectedUnits;
		private ParaGridProduct paragridModel;
		private ParticleSizeType particleSizeType;
		private CommonSoil soilType;
		private double internalFrictionAngle;
		private double resRF;
		private CommonAnalysis analysis;
		private CommonTemperature temperatureType;
		private ParaGridDesignLife designLife;
		private CommonPHOption phType;
		private bool anchorage;
		private bool fOfS;
		private ForceDistributionType forceDis;
		private double forceOrient;
		private double interfaceAdhesion;
		/// <summary>
		/// Stays 1 in this class, so it leaves the OverallRF product unchanged.
		/// </summary>
		private double baseRF = 1d;

		[Label("ParaGrid/ParaDrain Product")]
		public ParaGridProduct ParaGridModel
		{
			get
			{
				return paragridModel;
			}
			set
			{
				paragridModel = value;
			}
		}

		[Label("D50 Particle Size")]
		public ParticleSizeType ParticleSize
		{
			get
			{
				return particleSizeType;
			}
			set
			{
				particleSizeType = value;
			}
		}

		[Label("Fill Material")]
		public CommonSoil SoilType
		{
			get
			{
				return soilType;
			}
			set
			{
				soilType = value;
			}
		}

		[Label("Internal Friction Angle of the Soil Structure (°)")]
		public double InternalFrictionAngle
		{
			get
			{
				return internalFrictionAngle;
			}
			set
			{
				internalFrictionAngle = value;
			}
		}

		[Label("Pullout Coefficient")]
		public double PulloutCoefficient
		{
			get
			{
				// Sand and gravel share 0.9; any value not listed falls to the default of 2.
				switch (SoilType)
				{
					case CommonSoil.Clay:
						return 0.4;
					case CommonSoil.Sand:
					case CommonSoil.Gravel:
						return 0.9;
					case CommonSoil.Silt:
						return 0.7;
					default:
						return 2;
				}
			}
		}

		private double InterfaceShearAngle
		{
			get
			{
				// The friction angle is converted to radians, its tangent is scaled by the pullout
				// coefficient, and the result is turned back into degrees. Example: 30° with sand
				// gives atan(0.9 × 0.5774) = atan(0.5196) ≈ 27.46°.
				double radians = InternalFrictionAngle * Math.PI / 180.0;
				return Math.Atan(PulloutCoefficient * Math.Tan(radians)) * (180.0 / Math.PI);
			}
		}

		[Label("Interface Shear Angle (°)")]
		public string InterfaceShearAngleDisplay
		{
			get
			{
				// Rounded to two decimals for display only; Initialize passes the unrounded angle.
				return UnitHelper.FormatValue(InterfaceShearAngle, 2u);
			}
		}

		[Label("Pullout Resistance Reduction Factor")]
		public double ResRF
		{
			get
			{
				return resRF;
			}
			set
			{
				resRF = value;
			}
		}

		[Label("Analysis")]
		public CommonAnalysis Analysis
		{
			get
			{
				return analysis;
			}
			set
			{
				analysis = value;
			}
		}

		[Label("Temperature")]
		public CommonTemperature Temperature
		{
			get
			{
				return temperatureType;
			}
			set
			{
				temperatureType = value;
			}
		}

		[Label("Design Life")]
		public ParaGridDesignLife DesignLife
		{
			get
			{
				return designLife;
			}
			set
			{
				designLife = value;
			}
		}

		[Label("pH")]
		public CommonPHOption PH
		{
			get
			{
				return phType;
			}
			set
			{
				phType = value;
			}
		}

		[Label("Face Anchorage")]
		public bool Anchorage
		{
			get
			{
				return anchorage;
			}
			set
			{
				anchorage = value;
			}
		}

		[Label("Tensile Capacity")]
		public string TensileCapacityDisplay
		{
			get
			{
				return UnitHelper.FormatWithUnit(TensileCapacity, selectedUnits);
			}
		}

		private double TensileCapacity
		{
			get
			{
				// The capacity equals the number in the product label; an enum value outside the
				// list returns 2.
				switch (ParaGridModel)
				{
					case ParaGridProduct.PG30:
						return 30.0;
					case ParaGridProduct.PG40:
						return 40.0;
					case ParaGridProduct.PG50:
						return 50.0;
					case ParaGridProduct.PG65:
						return 65.0;
					case ParaGridProduct.PG80:
						return 80.0;
					case ParaGridProduct.PG90:
						return 90.0;
					case ParaGridProduct.PG100:
						return 100.0;
					case ParaGridProduct.PG110:
						return 110.0;
					case ParaGridProduct.PG120:
						return 120.0;
					case ParaGridProduct.PG135:
						return 135.0;
					case ParaGridProduct.PG150:
						return 150.0;
					case ParaGridProduct.PG160:
						return 160.0;
					case ParaGridProduct.PG175:
						return 175.0;
					case ParaGridProduct.PG200:
						return 200.0;
					default:
						return 2;
				}
			}
		}

		private double AnalysisFactor
		{
			get
			{
				// Any analysis other than Static returns 1.0 at once, so temperature and design
				// life count only for static analysis.
				if (Analysis != CommonAnalysis.Static)
				{
					return 1.0;
				}
				// The C20 temperature has its own pair of values; every other temperature uses the
				// higher pair.
				if (Temperature == CommonTemperature.C20)
				{
					switch (DesignLife)
					{
						case ParaGridDesignLife.Year60:
							return 1.37;
						case ParaGridDesignLife.Year120:
							return 1.38;
						default:
							return 2;
					}
				}
				switch (DesignLife)
				{
					case ParaGridDesignLife.Year60:
						return 1.41;
					case ParaGridDesignLife.Year120:
						return 1.43;
					default:
						return 2;
				}
			}
		}

		private double PHFactor
		{
			get
			{
				// Lookup order is temperature (C20 or any other), then design life (Year60 or
				// otherwise), then pH band. Values rise with temperature, life and alkalinity:
				// from 1.02 for C20, 60 years, pH 4–9, up to 1.25 for the non-C20, non-60-year, pH
				// 9.6–11 case.
				if (Temperature == CommonTemperature.C20)
				{
					if (DesignLife == ParaGridDesignLife.Year60)
					{
						switch (PH)
						{
							case CommonPHOption.PH4To9:
								return 1.02;
							case CommonPHOption.PH91To95:
								return 1.03;
							case CommonPHOption.PH96To11:
								return 1.07;
							default:
								return 2;
						}
					}
					switch (PH)
					{
						case CommonPHOption.PH4To9:
							return 1.03;
						case CommonPHOption.PH91To95:
							return 1.05;
						case CommonPHOption.PH96To11:
							return 1.12;
						default:
							return 2;
					}
				}
				if (DesignLife == ParaGridDesignLife.Year60)
				{
					switch (PH)
					{
						case CommonPHOption.PH4To9:
							return 1.06;
						case CommonPHOption.PH91To95:
							return 1.1;
						case CommonPHOption.PH96To11:
							return 1.14;
						default:
							return 2;
					}
				}
				switch (PH)
				{
					case CommonPHOption.PH4To9:
						return 1.15;
					case CommonPHOption.PH91To95:
						return 1.17;
					case CommonPHOption.PH96To11:
						return 1.25;
					default:
						return 2;
				}
			}
		}

		private double ParticleSizeFactor
		{
			get
			{
				// Coarser fill and lighter products give larger factors. PG30 and PG40 always get
				// the highest value in each table. Any particle size other than silty sand or
				// concrete sand falls through to the coarse gravel table.
				if (ParticleSize == ParticleSizeType.SiltySand)
				{
					switch (ParaGridModel)
					{
						case ParaGridProduct.PG30:
						case ParaGridProduct.PG40:
							return 1.04;
						case ParaGridProduct.PG50:
						case ParaGridProduct.PG65:
						case ParaGridProduct.PG80:
						case ParaGridProduct.PG90:
						case ParaGridProduct.PG100:
						case ParaGridProduct.PG110:
						case ParaGridProduct.PG120:
						case ParaGridProduct.PG135:
						case ParaGridProduct.PG150:
						case ParaGridProduct.PG160:
						case ParaGridProduct.PG175:
						case ParaGridProduct.PG200:
							return 1.01;
						default:
							return 2;
					}
				}
				if (ParticleSize == ParticleSizeType.ConcreteSand)
				{
					switch (ParaGridModel)
					{
						case ParaGridProduct.PG30:
						case ParaGridProduct.PG40:
							return 1.08;
						case ParaGridProduct.PG50:
						case ParaGridProduct.PG65:
						case ParaGridProduct.PG80:
						case ParaGridProduct.PG90:
						case ParaGridProduct.PG100:
						case ParaGridProduct.PG110:
						case ParaGridProduct.PG120:
						case ParaGridProduct.PG135:
							return 1.02;
						case ParaGridProduct.PG150:
						case ParaGridProduct.PG160:
						case ParaGridProduct.PG175:
						case ParaGridProduct.PG200:
							return 1.01;
						default:
							return 2;
					}
				}
				switch (ParaGridModel)
				{
					case ParaGridProduct.PG30:
					case ParaGridProduct.PG40:
						return 1.1;
					case ParaGridProduct.PG50:
					case ParaGridProduct.PG65:
					case ParaGridProduct.PG80:
					case ParaGridProduct.PG90:
					case ParaGridProduct.PG100:
					case ParaGridProduct.PG110:
					case ParaGridProduct.PG120:
					case ParaGridProduct.PG135:
						return 1.03;
					case ParaGridProduct.PG150:
					case ParaGridProduct.PG160:
					case ParaGridProduct.PG175:
					case ParaGridProduct.PG200:
						return 1.02;
					default:
						return 2;
				}
			}
		}

		private double Degradation
		{
			get
			{
				// Only Year60 gives 1.02; Year120 and any other value give 1.05.
				if (DesignLife == ParaGridDesignLife.Year60)
				{
					return 1.02;
				}
				return 1.05;
			}
		}

		private double OverallRF
		{
			get
			{
				// Example: Static, C20, Year60, pH 4–9, silty sand, PG100 gives 1.37 × 1 × 1.02 ×
				// 1.01 × 1.02 ≈ 1.4396.
				return AnalysisFactor * baseRF * PHFactor * ParticleSizeFactor * Degradation;
			}
		}

		[Label("Overall Reduction Factor")]
		public string OverallRFDisplay
		{
			get
			{
				// Four decimals, so the example above shows as 1.4396.
				return UnitHelper.FormatValue(OverallRF, 4u);
			}
		}

		private double FactoredTensileCapacity
		{
			get
			{
				// The nominal capacity is converted to the selected unit system before division.
				// With an overall factor of 1.4396, the result is about 0.6946 of the converted
				// nominal value.
				return UnitHelper.ConvertToUnitSystem(TensileCapacity, selectedUnits) / OverallRF;
			}
		}

		[Label("Factored Tensile Capacity")]
		public string FactoredTensileCapacityDisplay
		{
			get
			{
				// The F of S flag goes to the formatter together with the value, so the shown text
				// can depend on it.
				return UnitHelper.FormatFactoredWithUnit(FactoredTensileCapacity, IsFofSDependent, selectedUnits);
			}
		}

		[Label("F of S Dependent")]
		public bool IsFofSDependent
		{
			get
			{
				return fOfS;
			}
			set
			{
				fOfS = value;
			}
		}

		[Label("Force Distribution")]
		public ForceDistributionType ForceDistribution
		{
			get
			{
				return forceDis;
			}
			set
			{
				forceDis = value;
			}
		}

		[Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
		public double ForceOrientation
		{
			get
			{
				return forceOrient;
			}
			set
			{
				forceOrient = value;
			}
		}

		[Label("Interface Adhesion")]
		public string InterfaceAdhesionDisplay
		{
			get
			{
				// Appends " lb/ft" for Imperial and " N/m" for any other unit system. The number
				// is shown as stored, with no conversion or rounding.
				return interfaceAdhesion + ((selectedUnits == UnitSystem.Imperial) ? " lb/ft" : " N/m");
			}
		}

		[Label("Surface Area Factor")]
		public double SurfaceAreaFactor
		{
			get
			{
				// Constant 2.0, sent unchanged to the calculated properties in Initialize.
				return 2.0;
			}
		}

		public ParaGrid()
		{
			// The unit system is captured once here, so a later change to the global setting does
			// not reach an existing instance.
			selectedUnits = UnitHelper.GetUnitSystem();
			InternalFrictionAngle = 0.0;
			ForceOrientation = 0.0;
			// Starts the pullout reduction factor at 1, so pullout resistance is not reduced
			// unless a user sets another value.
			ResRF = 1.0;
		}

		public void Initialize()
		{
			GeosyntheticCalculatedProperties geosyntheticCalculatedProperties = new GeosyntheticCalculatedProperties();
			geosyntheticCalculatedProperties.foSDependent = IsFofSDependent;
			// Distributed maps to average integration; any other distribution type maps to point
			// integration.
			geosyntheticCalculatedProperties.integrationOption = ((ForceDistribution == ForceDistributionType.Distributed) ? IntegrationOption.Average : IntegrationOption.Point);
			// The reduction factor and the converted nominal capacity are passed separately rather
			// than as the factored capacity, so the receiver works with both.
			geosyntheticCalculatedProperties.tensileCapacityReductionFactor = OverallRF;
			geosyntheticCalculatedProperties.tensileCapacity = UnitHelper.ConvertToUnitSystem(TensileCapacity, selectedUnits);
			geosyntheticCalculatedProperties.surfaceAreaFactor = SurfaceAreaFactor;
			geosyntheticCalculatedProperties.pulloutReductionFactor = ResRF;
			geosyntheticCalculatedProperties.interfaceAdhesion = interfaceAdhesion;
			// Passes the unrounded angle computed from the current friction angle and fill soil.
			geosyntheticCalculatedProperties.interfaceShearAngle = InterfaceShearAngle;
			geosyntheticCalculatedProperties.forceOrientation = ForceOrientation;
			geosyntheticCalculatedProperties.faceAnchorage = Anchorage;
			// Everything is gathered into the one object before this single call, so the
			// properties handed over reflect a single consistent read of the current settings.
			SetProperties(geosyntheticCalculatedProperties);
		}
	}
}
