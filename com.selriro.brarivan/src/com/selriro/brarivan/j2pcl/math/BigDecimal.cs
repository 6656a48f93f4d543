/*
 * Wraps a single decimal, so values stay within decimal's range and 28 to 29 digits, and it
 * serializes through DataContract via that field. Conversions to int and long truncate toward zero
 * and throw OverflowException when out of range.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace com.selriro.brarivan.j2pcl.math
{
	/// <summary>
	/// java.math.BigDecimal over System.Decimal: the members the callers use.
	/// Equal values are equal keys, whatever their scale.
	/// </summary>
	[DataContract]
	public sealed class BigDecimal
	{
		public static readonly BigDecimal ZERO = new BigDecimal(0m);
		public static readonly BigDecimal ONE = new BigDecimal(1m);

		[DataMember]
		private decimal value;

		public BigDecimal(string val)
		{
			// Float style accepts a sign, a decimal point and an exponent: "1.5E2" becomes 150,
			// parsed the same in any culture.
			value = decimal.Parse(val, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		public BigDecimal(decimal val)
		{
			value = val;
		}

		public BigDecimal(double val)
		{
			value = (decimal) val;
		}

		public static BigDecimal valueOf(long val)
		{
			return new BigDecimal((decimal) val);
		}

		public static BigDecimal valueOf(double val)
		{
			// The round-trip string keeps the double's shortest form, so 0.1 becomes exactly 0.1.
			return new BigDecimal(decimal.Parse(val.ToString("R", CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture));
		}

		/// <summary>Only the rounding mode the callers pass: 0 (Java's ROUND_UP, away from zero).</summary>
		public BigDecimal setScale(int newScale, int roundingMode)
		{
			if (roundingMode != 0)
			{
				throw new ArgumentException("unsupported rounding mode: " + roundingMode);
			}
			// Rounds away from zero: 1.231 at scale 2 is cut to 1.23, which differs, so 0.01 is
			// added to give 1.24. Likewise -1.231 gives -1.24, and 1.23 stays as it is.
			decimal t = Math.Round(value, newScale, MidpointRounding.ToZero);
			if (t != value)
			{
				t += (value > 0m ? 1m : -1m) / (decimal) Math.Pow(10, newScale);
			}
			return new BigDecimal(t);
		}

		public string toPlainString()
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		public int intValue()
		{
			return (int) value;
		}

		public long longValue()
		{
			return (long) value;
		}

		public double doubleValue()
		{
			return (double) value;
		}

		public decimal decimalValue()
		{
			return value;
		}

		public static explicit operator long(BigDecimal d)
		{
			return d.longValue();
		}

		public static explicit operator int(BigDecimal d)
		{
			return d.intValue();
		}

		public override bool Equals(object obj)
		{
			BigDecimal other = obj as BigDecimal;
			// Decimal equality ignores trailing zeros, so 1.0 equals 1.00, and GetHashCode agrees
			// with it.
			return other != null && other.value == value;
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override string ToString()
		{
			return toPlainString();
		}
	}
}
