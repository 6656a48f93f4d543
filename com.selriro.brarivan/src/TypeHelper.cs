using System;
using com.selriro.brarivan.j2pcl.math;
using weldedex.brarivan.transfer;

/// <summary>
/// The type tokens of the transfer values: S string, B bool, I int, L long, D double, O object, BD BigDecimal,
/// P Property; _A an array of it, _A_A an array of arrays, _N the nullable value type.
/// </summary>
public static class TypeHelper
{
	public static readonly Type TYPEOF_S = typeof(string);
	public static readonly Type TYPEOF_S_A = typeof(string[]);
	public static readonly Type TYPEOF_S_A_A = typeof(string[][]);
	public static readonly Type TYPEOF_B = typeof(bool);
	public static readonly Type TYPEOF_B_A = typeof(bool[]);
	public static readonly Type TYPEOF_B_N = typeof(bool?);
	public static readonly Type TYPEOF_B_N_A = typeof(bool?[]);
	public static readonly Type TYPEOF_I = typeof(int);
	public static readonly Type TYPEOF_I_A = typeof(int[]);
	public static readonly Type TYPEOF_I_N = typeof(int?);
	public static readonly Type TYPEOF_L = typeof(long);
	public static readonly Type TYPEOF_L_A = typeof(long[]);
	public static readonly Type TYPEOF_L_N = typeof(long?);
	public static readonly Type TYPEOF_D = typeof(double);
	public static readonly Type TYPEOF_D_A = typeof(double[]);
	public static readonly Type TYPEOF_D_N = typeof(double?);
	public static readonly Type TYPEOF_O = typeof(object);
	public static readonly Type TYPEOF_O_A = typeof(object[]);
	public static readonly Type TYPEOF_BD = typeof(BigDecimal);
	public static readonly Type TYPEOF_BD_A = typeof(BigDecimal[]);
	public static readonly Type TYPEOF_P = typeof(Property);
	public static readonly Type TYPEOF_P_A = typeof(Property[]);
}
