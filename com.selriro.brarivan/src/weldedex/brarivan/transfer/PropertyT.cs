/*
 * Holds one value in the typed member that matches its VTYPES tag, so a DataContract serializer
 * can carry values of different types and getValue can return each with its own type. Each
 * constructor sets the tag and exactly one member. getValue switches on the tag, turns decimals
 * into BigDecimal, restores nested Property objects through finishTransfer, and unpacks object
 * arrays by recursing into their PropertyT elements.
 */
using System;
using System.Runtime.Serialization;
using com.selriro.brarivan.j2pcl.math;

namespace weldedex.brarivan.transfer
{
	/// <summary>
	/// The typed transfer value of a Property's Param or Value: the VTYPES tag names the one member that holds
	/// the value, so that each value comes back with its own type (string[] as string[], int? as int...).
	/// </summary>
	[DataContract]
	public sealed class PropertyT
	{
		/// <summary>
		/// Every member has EmitDefaultValue=false, so only members that hold a value are written;
		/// a member that was not sent reads back as null.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public VTYPES vtype { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string s { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string[] sa { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string[][] saa { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public decimal? bd { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public decimal?[] bda { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public double? d { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public double[] da { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public long? l { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public long[] la { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public int? i { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public int[] ia { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public Property p { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public Property[] pa { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public bool? b { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public bool[] ba { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public PropertyT[] oa { get; set; }

		/// <summary>
		/// With VTNONE, getValue falls to the default branch and returns null.
		/// </summary>
		public PropertyT()
		{
			vtype = VTYPES.VTNONE;
		}

		public PropertyT(string v)
		{
			vtype = VTYPES.VTSTRING;
			s = v;
		}

		public PropertyT(string[] v)
		{
			vtype = VTYPES.VTSTRINGA;
			sa = v;
		}

		public PropertyT(string[][] v)
		{
			vtype = VTYPES.VTSTRINGAA;
			saa = v;
		}

		/// <summary>
		/// A null decimal still sets the VTBIGDECIMAL tag; getValue then returns null rather than a
		/// BigDecimal.
		/// </summary>
		public PropertyT(decimal? v)
		{
			vtype = VTYPES.VTBIGDECIMAL;
			bd = v;
		}

		public PropertyT(decimal?[] v)
		{
			vtype = VTYPES.VTBIGDECIMALA;
			bda = v;
		}

		public PropertyT(double? v)
		{
			vtype = VTYPES.VTDOUBLE;
			d = v;
		}

		public PropertyT(double[] v)
		{
			vtype = VTYPES.VTDOUBLEA;
			da = v;
		}

		public PropertyT(long? v)
		{
			vtype = VTYPES.VTLONG;
			l = v;
		}

		public PropertyT(long[] v)
		{
			vtype = VTYPES.VTLONGA;
			la = v;
		}

		public PropertyT(int? v)
		{
			vtype = VTYPES.VTINT;
			i = v;
		}

		public PropertyT(int[] v)
		{
			vtype = VTYPES.VTINTA;
			ia = v;
		}

		public PropertyT(Property v)
		{
			vtype = VTYPES.VTPROPERTY;
			p = v;
		}

		public PropertyT(Property[] v)
		{
			vtype = VTYPES.VTPROPERTYA;
			pa = v;
		}

		public PropertyT(bool? v)
		{
			vtype = VTYPES.VTBOOL;
			b = v;
		}

		public PropertyT(bool[] v)
		{
			vtype = VTYPES.VTBOOLA;
			ba = v;
		}

		/// <summary>
		/// Each element carries its own tag, so one array can mix value types; getValue unpacks
		/// them one by one.
		/// </summary>
		public PropertyT(PropertyT[] v)
		{
			vtype = VTYPES.VTOBJECTA;
			oa = v;
		}

		/// <summary>
		/// Returns the value in its own type; a nested Property (or Property[]) gets its Param and Value restored.
		/// Called once per transferred PropertyT (Property.finishTransfer drops it afterwards).
		/// </summary>
		public object getValue()
		{
			switch (vtype)
			{
				case VTYPES.VTSTRING:
					return s;
				case VTYPES.VTSTRINGA:
					return sa;
				case VTYPES.VTSTRINGAA:
					return saa;
				case VTYPES.VTBIGDECIMAL:
					// Wraps the decimal in a BigDecimal; for example, bd = 2.5 gives new
					// BigDecimal(2.5), and a null bd gives null.
					return bd.HasValue ? new BigDecimal(bd.Value) : null;
				case VTYPES.VTBIGDECIMALA:
					if (bda == null)
					{
						return null;
					}
					// The result keeps the array's length and leaves null elements null; for
					// example, {1.5, null} gives {BigDecimal(1.5), null}.
					BigDecimal[] _bd_v = new BigDecimal[bda.Length];
					for (int h = 0; h < bda.Length; h++)
					{
						if (bda[h].HasValue)
						{
							_bd_v[h] = new BigDecimal(bda[h].Value);
						}
					}
					return _bd_v;
				case VTYPES.VTDOUBLE:
					// Boxing the nullable gives null when d has no value and a boxed double
					// otherwise; the same holds for l, i and b.
					return d;
				case VTYPES.VTDOUBLEA:
					return da;
				case VTYPES.VTLONG:
					return l;
				case VTYPES.VTLONGA:
					return la;
				case VTYPES.VTINT:
					return i;
				case VTYPES.VTINTA:
					return ia;
				case VTYPES.VTPROPERTY:
					// Restores the nested Property's Param and Value in place before handing it
					// back.
					if (p != null)
					{
						p.finishTransfer();
					}
					return p;
				case VTYPES.VTPROPERTYA:
					if (pa != null)
					{
						// Null elements are skipped and stay null in the returned array.
						for (int h = 0; h < pa.Length; h++)
						{
							if (pa[h] != null)
							{
								pa[h].finishTransfer();
							}
						}
					}
					return pa;
				case VTYPES.VTBOOL:
					return b;
				case VTYPES.VTBOOLA:
					return ba;
				case VTYPES.VTOBJECTA:
					if (oa == null)
					{
						return null;
					}
					// Each element is unpacked by its own tag, recursively, so the result can mix
					// types; for example, elements tagged VTSTRING "a" and VTINT 3 give
					// object[]{"a", 3}. Null elements stay null.
					object[] _o_v = new object[oa.Length];
					for (int h = 0; h < oa.Length; h++)
					{
						if (oa[h] != null)
						{
							_o_v[h] = oa[h].getValue();
						}
					}
					return _o_v;
				// VTNONE, and any tag without a case, returns null.
				default:
					return null;
			}
		}
	}
}
