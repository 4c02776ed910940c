using System.Globalization;
using Ixtador;

/// <summary>
/// Formatting and unit conversion helpers for the geogrid display values
/// </summary>
internal static class GridCalculations
{
  /// <summary>
  /// Formats a value with the given number of decimals in the current culture
  /// </summary>
  public static string FormatValue(double value, uint decimals = 2)
  {
    string format = ResourceDecoder.DecodeString("", 58462);
    for (int i = 0; i < decimals; i++)
    {
      format += ResourceDecoder.DecodeString("", 59359);
    }
    return value.ToString(format, CultureInfo.CurrentCulture);
  }

  /// <summary>
  /// Reads the unit system of the current document
  /// </summary>
  public static UnitSystem GetUnitSystem()
  {
    if (Document.Get(ResourceDecoder.DecodeString("", 58540)) == ResourceDecoder.DecodeString("", 62824))
    {
      return UnitSystem.Metric;
    }
    return UnitSystem.Imperial;
  }

  /// <summary>
  /// Tensile capacity converted to the display units, with its unit label
  /// </summary>
  public static string TensileCapacityText(double value, UnitSystem unitSystem)
  {
    string text = FormatValue(ToDisplayUnits(value, unitSystem), 2);
    if (unitSystem == UnitSystem.Metric)
    {
      return text + ResourceDecoder.DecodeString("", 57571);
    }
    return text + ResourceDecoder.DecodeString("", 59574);
  }

  /// <summary>
  /// Factored tensile capacity (already in display units) with its unit label and F of S dependency note
  /// </summary>
  public static string FactoredCapacityText(double value, bool foSDependent, UnitSystem unitSystem)
  {
    string text = FormatValue(value, 2);
    if (unitSystem == UnitSystem.Metric)
    {
      text += ResourceDecoder.DecodeString("", 57571);
    }
    else
    {
      text += ResourceDecoder.DecodeString("", 59574);
    }
    if (foSDependent)
    {
      text += ResourceDecoder.DecodeString("", 61046);
    }
    return text;
  }

  /// <summary>
  /// Converts a force per unit length from kN/m to the display units
  /// </summary>
  public static double ToDisplayUnits(double value, UnitSystem unitSystem)
  {
    if (unitSystem == UnitSystem.Metric)
    {
      return value;
    }
    return UnitConversions.ToPoundsForce(value) / UnitConversions.MetersToFeet(1.0);
  }

  private static class UnitConversions
  {
    /// <summary>
    /// Kilonewtons to pounds-force
    /// </summary>
    public static double ToPoundsForce(double value)
    {
      return value * 1e+11 / 4.44822162e+08;
    }

    /// <summary>
    /// Meters to feet
    /// </summary>
    public static double MetersToFeet(double value)
    {
      return value * 10000.0 / 254.0 / 12.0;
    }
  }
}
