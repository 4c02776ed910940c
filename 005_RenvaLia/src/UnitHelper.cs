/*
 * Converts, formats and labels engineering values for the document's unit system, taking every
 * format piece and unit suffix from ResourceDecoder. Metric values pass through unchanged and
 * imperial ones are scaled. FormatWithUnit converts its input itself, while FormatFactoredWithUnit
 * expects a value that is already converted.
 */
using System.Globalization;

internal static class UnitHelper
{
	public static string FormatValue(double value, uint decimals = 2u)
	{
		string format = ResourceDecoder.DecodeString("", 57474);
		// One decoded piece is appended per requested decimal, so a decimals value of 0 adds
		// nothing to the base format.
		for (int count = 0; count < decimals; count++)
		{
			format += ResourceDecoder.DecodeString("", 59487);
		}
		return value.ToString(format, CultureInfo.CurrentCulture);
	}

	public static Ixtador.UnitSystem GetUnitSystem()
	{
		// Metric is chosen only on an exact match with the decoded value; any other setting yields
		// Imperial.
		if (Ixtador.Document.Get(ResourceDecoder.DecodeString("", 58040)) == ResourceDecoder.DecodeString("", 59570))
		{
			return Ixtador.UnitSystem.Metric;
		}
		return Ixtador.UnitSystem.Imperial;
	}

	public static string FormatWithUnit(double value, Ixtador.UnitSystem unitSystem)
	{
		string text = FormatValue(ConvertToUnitSystem(value, unitSystem), 2u);
		if (unitSystem == Ixtador.UnitSystem.Metric)
		{
			return text + ResourceDecoder.DecodeString("", 60347);
		}
		return text + ResourceDecoder.DecodeString("", 62254);
	}

	public static string FormatFactoredWithUnit(double value, bool isFofSDependent, Ixtador.UnitSystem unitSystem)
	{
		string text = FormatValue(value, 2u);
		if (unitSystem == Ixtador.UnitSystem.Metric)
		{
			text += ResourceDecoder.DecodeString("", 60347);
		}
		else
		{
			text += ResourceDecoder.DecodeString("", 62254);
		}
		if (isFofSDependent)
		{
			// The dependency suffix goes after the unit suffix and only when the flag is set.
			text += ResourceDecoder.DecodeString("", 61042);
		}
		return text;
	}

	public static double ConvertToUnitSystem(double value, Ixtador.UnitSystem unitSystem)
	{
		if (unitSystem == Ixtador.UnitSystem.Metric)
		{
			return value;
		}
		// Example: 100 becomes 100 × 1e11 / 4.44822162e8 ≈ 22480.9. This is then divided by
		// ToImperialLength(1.0) = 10000 / 254 / 12 ≈ 3.2808, giving ≈ 6852.2.
		return UnitConverters.ToPoundForce(value) / UnitConverters.ToImperialLength(1.0);
	}

	private static class UnitConverters
	{
		public static double ToPoundForce(double value)
		{
			return value * 1e+11 / 4.44822162e+08;
		}

		public static double ToImperialLength(double value)
		{
			return value * 10000.0 / 254.0 / 12.0;
		}
	}
}
