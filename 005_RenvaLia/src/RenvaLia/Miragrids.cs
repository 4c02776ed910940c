/*
 * Models a geosynthetic grid reinforcement whose properties are derived from a few chosen inputs:
 * product, soil group, design life, friction angle and flags. Lookup tables turn those choices
 * into a tensile capacity, a pullout coefficient and design-life and soil factors. The overall
 * reduction factor multiplies the two factors by a fixed 1.1, and the factored capacity divides
 * the unit-converted capacity by it. The unit system is read once in the constructor and drives
 * both conversion and unit suffixes. Initialize copies the derived values into the base class, so
 * it must run after the inputs are set and again after any of them change.
 */
using System;
using Ixtador.Slope.Reinforcement;

namespace RenvaLia
{
	[Ixtador.Label("RenvaLia MiraGrids")]
	public class Miragrids : Geosynthetic
	{
		public enum MiragridProduct
		{
			[Ixtador.Label("MiraGrid 3XT")]
			Miragrid3XT = 0,
			[Ixtador.Label("MiraGrid 5XT")]
			Miragrid5XT = 1,
			[Ixtador.Label("MiraGrid 7XT")]
			Miragrid7XT = 2,
			[Ixtador.Label("MiraGrid 8XT")]
			Miragrid8XT = 3,
			[Ixtador.Label("MiraGrid 10XT")]
			Miragrid10XT = 4,
			[Ixtador.Label("MiraGrid 20XT")]
			Miragrid20XT = 5,
			[Ixtador.Label("MiraGrid 22XT")]
			Miragrid22XT = 6,
			[Ixtador.Label("MiraGrid 24XT")]
			Miragrid24XT = 7
		}

		public enum DesignLife
		{
			[Ixtador.Label("3 years")]
			year3 = 0,
			[Ixtador.Label("75 years")]
			year75 = 1,
			[Ixtador.Label("100 years")]
			year100 = 2,
			[Ixtador.Label("120 years")]
			year120 = 3
		}

		/// <summary>
		/// Captured once at construction, so a later change to the document's unit setting is not
		/// seen by an existing instance.
		/// </summary>
		private Ixtador.UnitSystem unitSystem;

		private MiragridProduct product;

		private SoilType soilType;

		private double internalFrictionAngle;

		private double resRF;

		private DesignLife designLife;

		private bool anchorage;

		private bool isFofSDependent;

		/// <summary>
		/// Fixed third multiplier of OverallReductionFactor; it has no setter.
		/// </summary>
		private double additionalReductionFactor = 1.1;

		private ForceDistributionType forceDistribution;

		private double forceOrientation;

		private double interfaceAdhesion;

		[Ixtador.Label("MiraGrid Product")]
		public MiragridProduct MiragridModel
		{
			get
			{
				return product;
			}
			set
			{
				product = value;
			}
		}

		[Ixtador.Label("Soil Type")]
		public SoilType SoilGroup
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

		[Ixtador.Label("Internal Friction Angle of the Soil Structure (°)")]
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

		[Ixtador.Label("Pullout Coefficient")]
		public double PulloutCoefficient
		{
			get
			{
				// The soil-dependent coefficient scales tan(friction angle) in
				// InterfaceShearAngle.
				switch (SoilGroup)
				{
				case SoilType.CoarseGravel:
					return 0.9;
				case SoilType.SandGravel:
					return 0.8;
				case SoilType.SiltySand:
					return 0.7;
				default:
					return 2.0;
				}
			}
		}

		private double InterfaceShearAngle
		{
			get
			{
				// Degrees are converted to radians and back. For example, 30° with CoarseGravel
				// gives atan(0.9 × tan 30°) = atan(0.5196) ≈ 27.5°.
				double radians = InternalFrictionAngle * Math.PI / 180.0;
				return Math.Atan(PulloutCoefficient * Math.Tan(radians)) * (180.0 / Math.PI);
			}
		}

		[Ixtador.Label("Interface Shear Angle (°)")]
		public string InterfaceShearAngleDisplay
		{
			get
			{
				return UnitHelper.FormatValue(InterfaceShearAngle, 2u);
			}
		}

		[Ixtador.Label("Pullout Resistance Reduction Factor")]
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

		[Ixtador.Label("Design Life")]
		public DesignLife DesignLifeDisplay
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

		[Ixtador.Label("Face Anchorage")]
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

		[Ixtador.Label("Tensile Capacity")]
		public string TensileCapacityDisplay
		{
			get
			{
				// FormatWithUnit converts on its own, so it must receive the raw table value;
				// passing a converted value would convert it twice.
				return UnitHelper.FormatWithUnit(TensileCapacity, unitSystem);
			}
		}

		/// <summary>
		/// Table values are in the base units that ConvertToUnitSystem returns unchanged for
		/// Metric.
		/// </summary>
		private double TensileCapacity
		{
			get
			{
				switch (MiragridModel)
				{
				case MiragridProduct.Miragrid3XT:
					return 51.0787;
				case MiragridProduct.Miragrid5XT:
					return 68.5913;
				case MiragridProduct.Miragrid7XT:
					return 86.104;
				case MiragridProduct.Miragrid8XT:
					return 107.9949;
				case MiragridProduct.Miragrid10XT:
					return 138.6421;
				case MiragridProduct.Miragrid20XT:
					return 200.0094;
				case MiragridProduct.Miragrid22XT:
					return 300.0361;
				case MiragridProduct.Miragrid24XT:
					return 400.0918;
				default:
					return 2.0;
				}
			}
		}

		private double DesignLifeFactor
		{
			get
			{
				switch (DesignLifeDisplay)
				{
				case DesignLife.year3:
					return 1.36;
				case DesignLife.year75:
					return 1.44;
				case DesignLife.year100:
					return 1.45;
				case DesignLife.year120:
					return 1.46;
				default:
					return 2.0;
				}
			}
		}

		private double SoilTypeFactor
		{
			get
			{
				switch (SoilGroup)
				{
				case SoilType.CoarseGravel:
					return 1.25;
				case SoilType.SandGravel:
					return 1.1;
				case SoilType.SiltySand:
					return 1.05;
				default:
					return 2.0;
				}
			}
		}

		private double OverallReductionFactor
		{
			get
			{
				// Example: year75 and SandGravel give 1.44 × 1.1 × 1.1 = 1.7424.
				return DesignLifeFactor * SoilTypeFactor * additionalReductionFactor;
			}
		}

		[Ixtador.Label("Overall Reduction Factor")]
		public string OverallRFDisplay
		{
			get
			{
				return UnitHelper.FormatValue(OverallReductionFactor, 4u);
			}
		}

		private double FactoredTensileCapacity
		{
			get
			{
				// The reduction factor has no unit, so converting before or after dividing gives
				// the same result. Example in Metric: Miragrid5XT with the 1.7424 factor gives
				// 68.5913 / 1.7424 ≈ 39.37.
				return UnitHelper.ConvertToUnitSystem(TensileCapacity, unitSystem) / OverallReductionFactor;
			}
		}

		[Ixtador.Label("Factored Tensile Capacity")]
		public string FactoredTensileCapacityDisplay
		{
			get
			{
				// Unlike FormatWithUnit, this formatter does not convert, which is why
				// FactoredTensileCapacity is already converted.
				return UnitHelper.FormatFactoredWithUnit(FactoredTensileCapacity, IsFofSDependent, unitSystem);
			}
		}

		[Ixtador.Label("F of S Dependent")]
		public bool IsFofSDependent
		{
			get
			{
				return isFofSDependent;
			}
			set
			{
				isFofSDependent = value;
			}
		}

		[Ixtador.Label("Force Distribution")]
		public ForceDistributionType ForceDistribution
		{
			get
			{
				return forceDistribution;
			}
			set
			{
				forceDistribution = value;
			}
		}

		/// <summary>
		/// Passed through to the base class as entered; the setter does not check the range.
		/// </summary>
		[Ixtador.Label("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
		public double ForceOrientation
		{
			get
			{
				return forceOrientation;
			}
			set
			{
				forceOrientation = value;
			}
		}

		[Ixtador.Label("Interface Adhesion")]
		public string InterfaceAdhesionDisplay
		{
			get
			{
				// Uses the current culture's default double formatting rather than FormatValue.
				return interfaceAdhesion + (unitSystem == Ixtador.UnitSystem.Metric ? " kN/m" : " lb/in");
			}
		}

		[Ixtador.Label("Surface Area Factor")]
		public double SurfaceAreaFactor
		{
			get
			{
				return 2.0;
			}
		}

		/// <summary>
		/// Enum fields start at their first members (Miragrid3XT, CoarseGravel, year3, Distributed)
		/// and the booleans start false.
		/// </summary>
		public Miragrids()
		{
			unitSystem = UnitHelper.GetUnitSystem();
			InternalFrictionAngle = 0.0;
			ForceOrientation = 0.0;
			ResRF = 1.0;
		}

		/// <summary>
		/// Takes a snapshot of the current inputs; later property changes reach the base class only
		/// when this runs again.
		/// </summary>
		public void Initialize()
		{
			// Starts from default so any field not assigned below stays zero or false.
			GeosyntheticCalculatedProperties parameters = default(GeosyntheticCalculatedProperties);
			parameters.foSDependent = IsFofSDependent;
			// Distributed force maps to Average integration and Concentrated force maps to Point
			// integration.
			parameters.integrationOption = (ForceDistribution == ForceDistributionType.Distributed ? IntegrationOption.Average : IntegrationOption.Point);
			parameters.interfaceShearAngle = InterfaceShearAngle;
			parameters.faceAnchorage = Anchorage;
			parameters.pulloutReductionFactor = ResRF;
			parameters.tensileCapacityReductionFactor = OverallReductionFactor;
			parameters.surfaceAreaFactor = SurfaceAreaFactor;
			// The capacity is passed converted but unfactored; the reduction factor travels
			// separately in tensileCapacityReductionFactor.
			parameters.tensileCapacity = UnitHelper.ConvertToUnitSystem(TensileCapacity, unitSystem);
			parameters.forceOrientation = ForceOrientation;
			parameters.interfaceAdhesion = interfaceAdhesion;
			SetProperties(parameters);
		}
	}
}
