using System;
using System.Globalization;

/// <summary>
/// Java-to-C# converter helper: java.text.DecimalFormat for the patterns the code uses ("#,##0", "0.#####", "#,##0.000"): format and parse.
/// </summary>
public class DecimalFormat
{
	private readonly string pattern;

	public DecimalFormat(string pattern)
	{
		this.pattern = pattern;
	}

	public virtual string format(object value)
	{
		return Convert.ToDouble(value).ToString(pattern, CultureInfo.CurrentCulture);
	}

	/// <exception cref="FormatException">if the text is no number</exception>
	public virtual double parse(string text)
	{
		return double.Parse(text, NumberStyles.Number, CultureInfo.CurrentCulture);
	}
}
