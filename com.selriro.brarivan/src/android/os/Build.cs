namespace android.os
{
	/*
	 * This class is platform independent code mimicing Android API.
	 * This code mimics Android API
	 * */
	public abstract class Build 
	{
		public class VERSION
		{
			public const int SDK_INT = 18; // API Level 18 = Android 4.3 = Jellybean.
		}

		public class VERSION_CODES
		{
			public const int HONEYCOMB = 11;
			public const int HONEYCOMB_MR2 = 13;
			public const int ICE_CREAM_SANDWICH = 14;
		}
		
		public static string BOARD;
		public static string BRAND;
		public static string CPU_ABI;
		public static string DEVICE;
		public static string MANUFACTURER;
		public static string MODEL;
		public static string PRODUCT;

		public Build(string board, string brand, string cpu_abi, string device, string manufacturer, string model, string product)
		{
			Build.BOARD = board;
			Build.BRAND = brand;
			Build.CPU_ABI = cpu_abi;
			Build.DEVICE = device;
			Build.MANUFACTURER = manufacturer;
			Build.MODEL = model;
			Build.PRODUCT = product;
		}
	}

}
