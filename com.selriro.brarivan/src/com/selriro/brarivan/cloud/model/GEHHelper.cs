/*
 * Maps short unit codes to a base unit and to how many of that unit make one base unit, using two
 * tables filled once in the static constructor. GEH2BE returns the base unit code and CONVERSION
 * returns the factor. For example, "g" gives "kg" and 1000, and "cl" gives "l" and 100.
 */
using System.Collections.Generic;
using android.text;

namespace com.selriro.brarivan.cloud.model
{
	public static class GEHHelper
	{
	    public const string BASICUNIT_0 = "";
	    public const string BASICUNIT_G = "g";
	    public const string BASICUNIT_KG = "kg";
	    public const string BASICUNIT_MG = "mg";
	    public const string BASICUNIT_L = "l";
	    public const string BASICUNIT_ML = "ml";
	    public const string BASICUNIT_CL = "cl";
	    public const string BASICUNIT_MM = "mm";
	    public const string BASICUNIT_CM = "cm";
	    public const string BASICUNIT_M = "m";
	    public const string BASICUNIT_M2 = "m2";
	    public const string BASICUNIT_M3 = "m3";
	    public const string BASICUNIT_STK = "stk";
	            
	    /// <summary>
	    /// Unit code to base unit: g and mg go to kg, ml and cl to l, cm and mm to m, while kg, l,
	    /// m, m2, m3 and stk map to themselves.
	    /// </summary>
	    private static readonly Dictionary<string, string> hashGEH2BE;
	    /// <summary>
	    /// Units per base unit: g 1000, mg 1000000, ml 1000, cl 100, cm 100, mm 1000, and 1 for
	    /// every code that is its own base unit.
	    /// </summary>
	    private static readonly Dictionary<string, int> hashConversion;
	    
	    static GEHHelper()
	    {
	        hashGEH2BE = new Dictionary<string,string>();
	        hashGEH2BE[BASICUNIT_0] = BASICUNIT_0;
	        hashGEH2BE[BASICUNIT_G] = BASICUNIT_KG;
	        hashGEH2BE[BASICUNIT_L] = BASICUNIT_L;
	        hashGEH2BE[BASICUNIT_KG] = BASICUNIT_KG;
	        hashGEH2BE[BASICUNIT_MG] = BASICUNIT_KG;
	        hashGEH2BE[BASICUNIT_ML] = BASICUNIT_L;
	        hashGEH2BE[BASICUNIT_CL] = BASICUNIT_L;
	        hashGEH2BE[BASICUNIT_M] = BASICUNIT_M;
	        hashGEH2BE[BASICUNIT_CM] = BASICUNIT_M;
	        hashGEH2BE[BASICUNIT_MM] = BASICUNIT_M;
	        hashGEH2BE[BASICUNIT_M2] = BASICUNIT_M2;
	        hashGEH2BE[BASICUNIT_M3] = BASICUNIT_M3;
	        hashGEH2BE[BASICUNIT_STK] = BASICUNIT_STK;
	        
	        hashConversion = new Dictionary<string,int>();
	        hashConversion[BASICUNIT_0] = 1;
	        hashConversion[BASICUNIT_G] = 1000;
	        hashConversion[BASICUNIT_L] = 1;
	        hashConversion[BASICUNIT_KG] = 1;
	        hashConversion[BASICUNIT_MG] = 1000000;
	        hashConversion[BASICUNIT_ML] = 1000;
	        hashConversion[BASICUNIT_CL] = 100;
	        hashConversion[BASICUNIT_M] = 1;
	        hashConversion[BASICUNIT_CM] = 100;
	        hashConversion[BASICUNIT_MM] = 1000;
	        hashConversion[BASICUNIT_M2] = 1;
	        hashConversion[BASICUNIT_M3] = 1;
	        hashConversion[BASICUNIT_STK] = 1;
	    }
	    
	    /// <summary>
	    /// Null, empty or unknown codes give null. The lookup is case-sensitive, so "KG" is
	    /// unknown.
	    /// </summary>
	    public static string GEH2BE(string geh)
	    {
	        if(TextUtils.isEmpty(geh))
	            return null;
	        
	        if(!hashGEH2BE.ContainsKey(geh))
	            return null;
	        return hashGEH2BE[geh];
	    }
	    
	    /// <summary>
	    /// Unlike GEH2BE, null, empty and unknown codes give 1 rather than a missing value; the
	    /// lookup is case-sensitive here too.
	    /// </summary>
	    public static int CONVERSION(string geh)
	    {
	        if(TextUtils.isEmpty(geh))
	            return 1;
	        if(!hashConversion.ContainsKey(geh))
	            return 1;
	        
	        return hashConversion[geh];
	    }		
	}
}
