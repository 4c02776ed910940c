/*
 * Reads the document's unit setting and turns capacities held in kN/m into labelled text. For
 * Imperial it first converts them to lbf/ft through a nested conversion helper.
 */
using Ixtador;

internal static partial class UnitDisplay
{
    public static UnitSystem GetDefaultUnitSystem()
    {
        // Only the exact string "Metric" selects metric; any other value, null included, falls
        // back to Imperial.
        if (Document.Get("[Units]") == "Metric")
            return UnitSystem.Metric;
        return UnitSystem.Imperial;
    }

    public static string FormatTensileCapacity(double forceValue, UnitSystem unitSystem)
    {
        var value = UnitHelper.FormatValue(ToDisplayUnits(forceValue, unitSystem), 2u);

        if (unitSystem == UnitSystem.Metric)
            return $"{value} kN/m";

        return $"{value} lbf/ft";
    }

    public static string FormatFactoredCapacity(double forceValue, bool isFofSdependent, UnitSystem unitSystem)
    {
        // Nothing is converted here, so callers must pass a value already in display units.
        var display = UnitHelper.FormatValue(forceValue, 2u);
        var unit = unitSystem == UnitSystem.Metric ? " kN/m" : " lbf/ft";

        display += unit;

        if (isFofSdependent) display += " (Fs-Dependent)";

        return display;
    }

    public static double ToDisplayUnits(double value, UnitSystem unitSystem)
    {
        if (unitSystem == UnitSystem.Metric)
            return value;

        // Converts kN per metre to lbf per foot: 1 kN/m ≈ 224.81 lbf ÷ 3.2808 ft ≈ 68.52 lbf/ft.
        return UnitConversions.KilonewtonsToPoundForce(value) / UnitConversions.MetersToFeet(1d);
    }

    private static class UnitConversions
    {
        public static double KilonewtonsToPoundForce(double value)
        {
            return value * 100_000_000_000 / 444822162;
        }

        public static double MetersToFeet(double value)
        {
            return value * 10_000d / 254d / 12d;
        }
    }
}
