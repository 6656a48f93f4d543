using System;
using System.Globalization;

/// <summary>
/// Java-to-C# converter helper: String.valueOf(x), culture-invariant and with Java's spelling of booleans and null.
/// </summary>
public static class ConvertX
{
	public static string ToString(object value)
	{
		if (value == null)
		{
			return "null";
		}
		if (value is bool)
		{
			return (bool)value ? "true" : "false";
		}
		if (value is double || value is float)
		{
			return Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture);
		}
		IFormattable f = value as IFormattable;
		return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
	}
}
