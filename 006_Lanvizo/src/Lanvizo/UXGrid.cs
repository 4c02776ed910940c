using System;
using Ixtador;
using Ixtador.Slope.Reinforcement;

namespace Lanvizo
{
  /// <summary>
  /// Custom soil reinforcement class (tensile member) for uniaxial geogrids (Americas methodology)
  /// </summary>
  [LabelAttribute("Uniaxial (UX) Geogrids (Americas)")]
  public class UXGrid : Geosynthetic
  {
    #region Fields

    private UnitSystem _unitSystem;
    private UXGridProduct _gridModel;
    private UXSoilType _soilType;
    private double _phi = 0.0;
    private double _pulloutResistanceRF = 1.0 /* (0 - 1) */;
    private UXDesignLife _designLife;
    private bool _faceAnchorage = false;
    private bool _isFofSDependent = false;
    private ForceDistributionType _forceDistribution;
    private double _forceOrientation = 0.0;
    private double _adhesion = 0.0;
    private double _lowStrainSecantStiffness_KPa = 1.0;
    private double _junctionEfficiency = 1.0;
    #endregion

    #region Constructor

    public UXGrid()
    {
      //set unit system
      _unitSystem = GridCalculations.GetUnitSystem();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// UX product to tie tensile capacity to
    /// </summary>
    [LabelAttribute("Uniaxial (UX) Product")]
    public UXGridProduct GridModel
    {
      get { return this._gridModel; }
      set { this._gridModel = value; }
    }

    /// <summary>
    /// Selected soil type for definition of soil-structure interaction; a = GW & GM, b = SW & SM, c = SC & ML
    /// </summary>
    [LabelAttribute("Soil Type Classification")]
    public UXSoilType SoilType
    {
      get { return this._soilType; }
      set { this._soilType = value; }
    }

    /// <summary>
    /// Internal friction angle of the soil structure
    /// </summary>
    [LabelAttribute("Internal Friction Angle of the Soil Structure (°)")]
    public double InternalFrictionAngle
    {
      get { return this._phi; }
      set { this._phi = value; }
    }

    /// <summary>
    /// Reduction factor for pullout resistance
    /// </summary>
    [LabelAttribute("Pullout Resistance Reduction Factor")]
    public double PulloutResistanceRF
    {
      get { return this._pulloutResistanceRF; }
      set { this._pulloutResistanceRF = value; }
    }

    /// <summary>
    /// Design life for the geosynthetic (75 or 100 years)
    /// </summary>
    [LabelAttribute("Design Life")]
    public UXDesignLife DesignLife
    {
      get { return this._designLife; }
      set { this._designLife = value; }
    }

    /// <summary>
    /// True if the reinforcement is anchored at the slope face
    /// </summary>
    [LabelAttribute("Face Anchorage")]
    public bool Anchorage
    {
      get { return this._faceAnchorage; }
      set { this._faceAnchorage = value; }
    }

    /// <summary>
    /// True if the reinforcement force depends on the factor of safety
    /// </summary>
    [LabelAttribute("F of S Dependent")]
    public bool IsFofSDependent
    {
      get { return this._isFofSDependent; }
      set { this._isFofSDependent = value; }
    }

    /// <summary>
    /// Applying the tensile force in a concentrated manner (at the intersection between the slip surface and reinforcement) or spreading the force along the individual slice (distributed)
    /// </summary>
    [LabelAttribute("Force Distribution")]
    public ForceDistributionType ForceDistribution
    {
      get { return this._forceDistribution; }
      set { this._forceDistribution = value; }
    }

    /// <summary>
    /// The orientation of the tensile force in the reinforcement, 0 - axial or 1 - parallel to the slice base
    /// </summary>
    [LabelAttribute("Force Orientation (0 - Axial, 1 - Parallel to Slice Base)")]
    public double ForceOrientation
    {
      get { return this._forceOrientation; }
      set { this._forceOrientation = value; }
    }

    /// <summary>
    /// Pullout coefficient for the selected soil type
    /// </summary>
    [LabelAttribute("Pullout Coefficient")]
    public double PulloutCoefficient
    {
      get
      {
        switch (SoilType)
        {
          case UXSoilType.SoilA:
            return 0.8;
          case UXSoilType.SoilB:
            return 0.75;
          default:
            return 0.58;
        }
      }
    }

    private double InterfaceShearAngle
    {
      get
      {
        double phiRad = InternalFrictionAngle * Math.PI / 180.0;
        double interfaceAngleRad = Math.Atan(PulloutCoefficient * Math.Tan(phiRad));
        return interfaceAngleRad * (180.0 / Math.PI);
      }
    }

    /// <summary>
    /// Cell used to document interaction angle of soil with the geogrid based on the pullout resistance coefficient
    /// </summary>
    [LabelAttribute("Interface Shear Angle (°)")]
    public string InterfaceShearAngleDisplay
    {
      get { return GridCalculations.FormatValue(InterfaceShearAngle, 2); }
    }

    /// <summary>
    /// Creep limited durability reduction factor
    /// </summary>
    private double CreepLimitedDurabilityRF
    {
      get
      {
        switch (GridModel)
        {
          case UXGridProduct.UX1100:
          case UXGridProduct.UX1400:
          case UXGridProduct.UX1500:
          case UXGridProduct.UX1600:
          case UXGridProduct.UX1700:
            switch (DesignLife)
            {
              case UXDesignLife.Year75:
                return 2.56;
              case UXDesignLife.Year100:
                return 2.58;
            }
            break;
          case UXGridProduct.UX1800:
            switch (DesignLife)
            {
              case UXDesignLife.Year75:
                return 2.71;
              case UXDesignLife.Year100:
                return 2.73;
            }
            break;
          case UXGridProduct.UX1900:
            switch (DesignLife)
            {
              case UXDesignLife.Year75:
                return 2.44;
              case UXDesignLife.Year100:
                return 2.46;
            }
            break;
        }
        return 2.0;
      }
    }

    /// <summary>
    /// Partial factor for soil-structure interaction
    /// </summary>
    private double PartialFactorForSsi
    {
      get
      {
        switch (SoilType)
        {
          case UXSoilType.SoilA:
            return 1.25;
          case UXSoilType.SoilB:
            return 1.10;
          default:
            return 1.05;
        }
      }
    }

    /// <summary>
    /// Cell used to display the ultimate tensile strength (or capacity) of the geogrid type
    /// </summary>
    [LabelAttribute("Tensile Capacity")]
    public string TensileCapacityDisplay
    {
      get { return GridCalculations.TensileCapacityText(TensileCapacity, _unitSystem); }
    }

    private double TensileCapacity
    {
      get
      {
        switch (GridModel)
        {
          case UXGridProduct.UX1100: return 58;
          case UXGridProduct.UX1400: return 70;
          case UXGridProduct.UX1500: return 114;
          case UXGridProduct.UX1600: return 144;
          case UXGridProduct.UX1700: return 175;
          case UXGridProduct.UX1800: return 210;
          case UXGridProduct.UX1900: return 230;
          default: return 2.0;
        }
      }
    }

    private double ReductionFactor
    {
      get
      {
        return
            this.CreepLimitedDurabilityRF
          * this.PartialFactorForSsi
          * this._lowStrainSecantStiffness_KPa
          * this._junctionEfficiency;
      }
    }

    /// <summary>
    /// Cell used to display the total (overall) reduction factor
    /// </summary>
    [LabelAttribute("Overall Reduction Factor")]
    public string OverallRFDisplay
    {
      get { return GridCalculations.FormatValue(this.ReductionFactor, 4); }
    }

    private double FactoredTensileCapacity
    {
      get { return GridCalculations.ToDisplayUnits(this.TensileCapacity, this._unitSystem) / this.ReductionFactor; }
    }

    /// <summary>
    /// Cell used to display the factored (or factored allowable) tensile strength (or capacity) of the geogrid type
    /// </summary>
    [LabelAttribute("Factored Tensile Capacity")]
    public string FactoredTensileCapacityDisplay
    {
      get { return GridCalculations.FactoredCapacityText(this.FactoredTensileCapacity, this.IsFofSDependent, this._unitSystem); }
    }

    /// <summary>
    /// Optional adhesion of the geogrid to soil
    /// </summary>
    [LabelAttribute("Interface Adhesion")]
    public string InterfaceAdhesionDisplay
    {
      get { return _adhesion.ToString() + ((_unitSystem == UnitSystem.Metric) ? " kPa" : " psf"); }
    }

    /// <summary>
    /// Cell used to display the surface area factor
    /// </summary>
    [LabelAttribute("Surface Area Factor")]
    public double SurfaceAreaFactor
    {
      get { return 2.0; }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Passes the calculated properties of the geogrid to the base geosynthetic
    /// </summary>
    public void Initialize()
    {
      Ixtador.Slope.Reinforcement.GeosyntheticCalculatedProperties geosyntheticInfo =
        new Ixtador.Slope.Reinforcement.GeosyntheticCalculatedProperties();

      geosyntheticInfo.foSDependent = IsFofSDependent;
      geosyntheticInfo.integrationOption =
        (ForceDistribution == ForceDistributionType.Concentrated)
          ? IntegrationOption.Point
          : IntegrationOption.Average;
      geosyntheticInfo.interfaceShearAngle = InterfaceShearAngle;
      geosyntheticInfo.faceAnchorage = Anchorage;
      geosyntheticInfo.forceOrientation = ForceOrientation;
      geosyntheticInfo.tensileCapacityReductionFactor = ReductionFactor;
      geosyntheticInfo.pulloutReductionFactor = PulloutResistanceRF;
      geosyntheticInfo.tensileCapacity = GridCalculations.ToDisplayUnits(TensileCapacity, _unitSystem);
      geosyntheticInfo.interfaceAdhesion = _adhesion;
      geosyntheticInfo.surfaceAreaFactor = SurfaceAreaFactor;
      base.SetProperties(geosyntheticInfo);
    }
    #endregion

    #region Enums

    public enum ForceDistributionType
    {
      Distributed = 0,
      Concentrated = 1,
    }

    public enum UXDesignLife
    {
      [LabelAttribute("75 years")]
      Year75 = 0,
      [LabelAttribute("100 years")]
      Year100 = 1,
    }

    public enum UXGridProduct
    {
      UX1100 = 0,
      UX1400 = 1,
      UX1500 = 2,
      UX1600 = 3,
      UX1700 = 4,
      UX1800 = 5,
      UX1900 = 6,
    }

    public enum UXSoilType
    {
      [LabelAttribute("GW & GM Classification")]
      SoilA = 0,
      [LabelAttribute("SW & SM Classification")]
      SoilB = 1,
      [LabelAttribute("SC & ML Classification")]
      SoilC = 2,
    }
    #endregion
  }
}
