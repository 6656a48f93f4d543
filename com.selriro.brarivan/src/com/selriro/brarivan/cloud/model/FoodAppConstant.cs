using System;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.model
{
	/// <summary>
	/// Konstanten der App: Wartezeiten und Cache-Alter (in Millisekunden), Namen der Preferences,
	/// Formate, Schwellen der Anzeige und Platzhalter-Beans.
	/// </summary>
	public sealed class FoodAppConstant
	{
		private const long SECOND = 1000L;
		private const long MINUTE = 60L * SECOND;
		private const long HOUR = 60L * MINUTE;
		private const long DAY = 24L * HOUR;

		// wait for the answer of a service query (longer than the 114 s a request may take)
		public const long WAIT_FOR_SERVICE_DELAY = 2L * MINUTE;

		// statistics are refreshed when older than this
		public const long REFRESH_EKSSTATISTICS_DELAY = 15L * MINUTE;
		public const long REFRESH_ABOSTATISTICS_DELAY = 15L * MINUTE;

		// the pre-access check is repeated when the last one is older than this
		public const long EXECUTE_REQUEST_PRE_PROCESS_DELAY = 5L * MINUTE;
		// no server request for this long: restart from the start page recommended
		public const long EXECUTE_REQUEST_MAX_DELAY = 30L * MINUTE;

		// alarm manager: first tick after boot and repeat interval
		public const long ALARMMGR_TRIGGER_TIMEOUT = 1L * MINUTE;
		public const long ALARMMGR_INTERVAL_TIMEOUT = 1L * HOUR;

		// cached customer accounts of a supplier
		public const long LIF_CACHE_DELAY = 1L * DAY;

		// product data (PRDX) and article (WST) caches
		public const long PRDX_CACHE_AGE = 7L * DAY;
		public const long PRDX_MAXDB_AGE = 30L * DAY;
		public const long WST_MAXDB_AGE = 90L * DAY;

		// names of the shared preferences
		public const string PRDX_STATISTICS_PREF_KEY = "com.selriro.brarivan.order.app.PFK.152.prdx";
		public const string EKS_STATISTICS_PREF_KEY = "com.selriro.brarivan.order.app.PFK.152.eks";
		public const string ABO_STATISTICS_PREF_KEY = "com.selriro.brarivan.order.app.PFK.152.abo";

		// the empty product XML (see PRD)
		public const string PRDX_XML_TMPL = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><prdx><allergens/><additives/></prdx>";
		// an answer shorter than "<prdx/>" holds no product XML
		public const int PRDX_XML_MINLENGTH = 7;

		// screenshot files in the cache folder
		public static readonly string[] CACHE_FILE_DRAW = new string[] {"cachedraw0.jpg", "cachedraw1.jpg", "cachedraw2.jpg"};

		public const string WIN8USERAGENT = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.2; ARM; Trident/6.0; Touch)";

		// longer screen side in pixels
		public const float SMALL_DISPLAY_THRESHOLD = 1024f;
		public const float LARGE_DISPLAY_THRESHOLD = 2560f;

		public static readonly DecimalFormat doubleFormat5 = new DecimalFormat("0.#####");
		public static readonly DecimalFormat prseFormat3 = new DecimalFormat("#,##0.000");

		public static readonly WST dummyWST = new WST(BigDecimal.ZERO, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 0);
		public static readonly EKL dummyEKL = new EKL(BigDecimal.ZERO, null, null, null, null, null, null, null, 0, null, null, null);
		public static readonly LST dummyLST = new LST(BigDecimal.ZERO, null);

		public static readonly EKSStatistics EKSStatisticDummy = new EKSStatistics(0, 0, 0, new WSTPRSEUpdated[0], BigDecimal.ZERO, new EKL[0]);
		public static readonly ABOStatistics ABOStatisticDummy = new ABOStatistics(0, 0, 0, new INGREDIENTUpdated[0]);

		// the server's dynamic list of articles with changed prices
		public static readonly BigDecimal eklIdDyn4DiffList = BigDecimal.valueOf(-1);
		public static readonly EKL EKL0Dyn4DiffList = new EKL(eklIdDyn4DiffList, null, null, null, null, BigDecimal.ONE, null, null, 0, null, null, null);

		private FoodAppConstant()
		{
		}
	}
}
