/*
 * Static helpers that turn server strings into BigDecimal, double, int and long values, accepting
 * both dot-decimal and comma-decimal notation. They also build image-servlet URLs and localized
 * elapsed-time labels, and read platform facts such as the app version, process name, screen size
 * and orientation. String, long and parcelable maps are written to an Android Parcel as one key
 * array followed by the values, and the read methods expect exactly that layout in the same order.
 * takeScreenshot renders a view to a scaled JPEG in the cache directory, and readScreenshot later
 * loads that file once and deletes it. The only state kept between calls is the lock-guarded
 * counter behind nextUniqueID and the language cached on the app's PresentationModel. Several
 * methods report failures to the FoodApp's handleException instead of throwing.
 */
using System;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.j2pcl.math;
using android.content;
using com.selriro.brarivan.j2pcl.net;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.j2pcl.io;
using System.Collections.Generic;
using android.util;
using System.Text;
using android.app;
using android.view;
using android.os;
using android.text;
using com.selriro.brarivan.cloud.beans;
using System.Text.RegularExpressions;
using android.graphics;
using android.content.res;
using Object = System.Object;
using android.content.pm;
using android.net;
using com.selriro.brarivan.cloud.lists;
using System.Globalization;
using Exception = System.Exception;

namespace com.selriro.brarivan.cloud.model
{
    public sealed class FoodAppUtils
    {
        /// <summary>
        /// Tag passed to Log.e when a parse failure is logged.
        /// </summary>
        private const string LOGTAG = "FoodAppUtils";

        /// <summary>
        /// Values returned by getScreenOrientation; a display with equal sides counts as portrait.
        /// </summary>
        private const int ORIENTATION_PORTRAIT = 1;
        private const int ORIENTATION_LANDSCAPE = 2;

        /// <summary>
        /// Converts a string[] passed as Object into a BigDecimal[] of the same length. A null
        /// input gives null. A non-array, or an array whose element type is not
        /// TypeHelper.TYPEOF_S, throws. Null or empty entries stay null at their index.
        /// </summary>
        public static BigDecimal[] getBigDecimalArray(Object value)
        {
            if (value == null)
            {
                return null;
            }
            Type arrayClass = value.GetType();
            if (!arrayClass.IsArray)
            {
                throw new Exception("value should be an array.");
            }

            if (!arrayClass.GetElementType().Equals(TypeHelper.TYPEOF_S))
            {
                throw new Exception("value should be a string array.");
            }

            string[] aa = (string[]) value;
            BigDecimal[] ret = new BigDecimal[aa.Length];
            for (int i = 0; i < aa.Length; i++)
            {
                String v = aa[i];
                if (v == null || "".Equals(v))
                    continue;

                // A failed direct parse is retried in comma-decimal form only when the first comma
                // comes after the first dot, or when there is no dot. For example, "1.234,56"
                // (comma at 5, dot at 1) becomes "1234.56", and "1,5" becomes "1.5". In any other
                // case the entry stays null. An exception from the retry propagates to the caller.
                try
                {
                    ret[i] = new BigDecimal(v);
                }
                catch (System.FormatException /*ex*/)
                {
                    int p1 = v.IndexOf(",", StringComparison.Ordinal);
                    int p2 = v.IndexOf(".", StringComparison.Ordinal);
                    if (p1 > p2)
                    {
                        ret[i] = new BigDecimal(v.Replace(".", "").Replace(",", "."));
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Null gives null, and any runtime type other than string throws. Unlike
        /// getBigDecimalArray there is no comma fallback, so a string the constructor rejects
        /// throws to the caller.
        /// </summary>
        public static BigDecimal getBigDecimal(Object value)
        {
            if (value == null)
            {
                return null;
            }

            if (!value.GetType().Equals(TypeHelper.TYPEOF_S))
            {
                throw new Exception("value should be a string.");
            }

            return new BigDecimal((string) value);
        }

        /// <summary>
        /// Builds an absolute ImageServlet URL against the writer's default host. The session id is
        /// appended directly to the path, and the same size is sent both as width/height and as
        /// fwidth/fheight.
        /// </summary>
        public static String getImageServletURL(FoodApp sellyapp, int realIconWidth, int realIconHeight)
        {
            try
            {
                // The numbered slots are left for the caller to fill by formatting later: picid
                // {0}, erzid {1}, lifid {2}, TX {3}, usrid {4}.
                URL urlx = new URL(
                    new URL(sellyapp.ServletWriter.defaultHost), "/servlet/ImageServlet" +
                                                                 (sellyapp.ServletWriter.sessionId != null
                                                                     ? sellyapp.ServletWriter.sessionId
                                                                     : "") +
                                                                 "?width=" +
                                                                 ConvertX.ToString(realIconWidth) +
                                                                 "&height=" +
                                                                 ConvertX.ToString(realIconHeight) +
                                                                 "&fwidth=" +
                                                                 ConvertX.ToString(realIconWidth) +
                                                                 "&fheight=" +
                                                                 ConvertX.ToString(realIconHeight) +
                                                                 "&picid={0}&erzid={1}&lifid={2}&usrid={4}&TX={3}");
                // Percent-encoded braces in the external form are turned back into literal braces
                // so those format slots survive.
                return urlx.toExternalForm().Replace("%7B", "{").Replace("%7D", "}");
            }
            catch (Exception /*e*/)
            {
            }

            // Any failure while building the URL, such as a malformed host, yields this fixed
            // placeholder image URL instead of an exception.
            return "https://images.shop.example/images/apps/css/Platzhalter_Artikelsuche.png";
        }

        /// <summary>
        /// Null or blank text gives null. Otherwise the text is parsed through BigDecimal, and if
        /// that throws FormatException it is retried with a guessed thousands/decimal convention.
        /// </summary>
        public static double? makeDouble(String avalue)
        {
            if (avalue == null)
                return null;

            if (avalue.Trim().Length <= 0)
                return null;

            try
            {
                return new BigDecimal(avalue).doubleValue();
            }
            catch (System.FormatException /*ex*/)
            {
                int p1 = avalue.IndexOf(",", StringComparison.Ordinal);
                int p2 = avalue.IndexOf(".", StringComparison.Ordinal);

                try
                {
                    // A comma after the dot, or a comma with no dot, is read as the decimal mark.
                    // For example, "1.234,56" gives 1234.56 and "3,5" (comma 1, dot -1) gives 3.5.
                    if (p1 > p2)
                    {
                        return new BigDecimal(avalue.Replace(".", "").Replace(",", ".")).doubleValue();        
                    }

                    // A dot after a present comma makes the commas thousands separators:
                    // "1,234.56" (comma 1, dot 5) becomes 1234.56.
                    if (p2 > p1 && p1 >= 0)
                    {
                        return new BigDecimal(avalue.Replace(",", "")).doubleValue();
                    }
                }
                catch (System.FormatException ex)
                {
                    // A retry that still fails is logged and, like text matching neither pattern,
                    // ends in the null return.
                    Log.e(LOGTAG, "unhandled exception", ex);
                }
            }

            return null;

        }

        /// <summary>
        /// Null or whitespace-only text returns defvalue. Any other text goes straight to
        /// int.Parse, so non-numeric or out-of-range input throws instead of defaulting.
        /// </summary>
        public static int makeInteger(String avalue, int defvalue)
        {
            if (avalue == null)
                return defvalue;

            if (avalue.Trim().Length <= 0)
                return defvalue;

            return int.Parse(avalue);
        }

        /// <summary>
        /// Same contract as makeInteger, with long.Parse and a long default.
        /// </summary>
        public static long makeLong(String avalue, long defvalue)
        {
            if (avalue == null)
                return defvalue;

            if (avalue.Trim().Length <= 0)
                return defvalue;

            return long.Parse(avalue);
        }

        /// <summary>
        /// Null or blank text gives null. Other text goes straight to the BigDecimal constructor
        /// with no comma fallback, so its errors reach the caller.
        /// </summary>
        public static BigDecimal makeId(String avalue)
        {
            if (avalue == null)
                return null;

            if (avalue.Trim().Length <= 0)
                return null;

            return new BigDecimal(avalue);
        }

        /// <summary>
        /// Single-element array used both as the counter and as the lock object. It starts at 1000
        /// and is static, so the sequence restarts with every process.
        /// </summary>
        private static readonly long[] uniqueId = new long[]{1000};
        /// <summary>
        /// The increment and the read share one lock, so concurrent callers get distinct values;
        /// the first call returns 1001.
        /// </summary>
        public static long nextUniqueID()
        {
            lock(uniqueId)
            {
                uniqueId[0]++;
                return uniqueId[0];
            }
        }

        /// <summary>
        /// Adds delim only when both parts are non-empty. ("A","-","B") gives "A-B", ("","-","B")
        /// gives "B", and two empty parts give "".
        /// </summary>
        public static String makeLabel(String pref, String delim, String postfix)
        {
            StringBuilder buf = new StringBuilder();
            
            if (!string.IsNullOrEmpty(pref)) {
                buf.Append(pref);
            }
            
            if (!string.IsNullOrEmpty(postfix)) {
                if (buf.Length > 0) {
                    buf.Append(delim);
                }
                
                buf.Append(postfix);
            }
            
            return buf.ToString();
        }

        /// <summary>
        /// Divides the display's longer side by testHeight and then by itemCount, whatever the
        /// orientation. A 1080x1920 screen with testHeight 80 and itemCount 12 gives 1920/80/12 =
        /// 2. A non-positive testHeight returns 0, while an itemCount of 0 gives float infinity.
        /// </summary>
        public static float calculateScreenRatio(Context context, float testHeight, float itemCount)
        {
            if(testHeight <= 0)
                return 0;
            
            DisplayMetrics displayMetrics = context.Resources.DisplayMetrics;
            int height = Math.Max(displayMetrics.widthPixels, displayMetrics.heightPixels);

            return height/testHeight/itemCount;
        }

        public static String getAppNameByPID(Context context) {
            int pid = android.os.Process.myPid();
            return getAppNameByPID(context, pid);
        }

        /// <summary>
        /// Returns the versionCode of the app's own package, or -1 after a NameNotFoundException
        /// has been passed to the app.
        /// </summary>
        public static int getVersionCode(FoodApp sellyapp) {
            try
            {
                PackageInfo pInfo = sellyapp.PackageManager.getPackageInfo(sellyapp.PackageName, 0);
                return pInfo.versionCode;
            }
            catch (PackageManager.NameNotFoundException e)
            {
                sellyapp.handleException(e);
            }
            return -1;
        }

        /// <summary>
        /// Returns the versionName of the app's own package, or null after a NameNotFoundException
        /// has been passed to the app.
        /// </summary>
        public static String getVersionName(FoodApp sellyapp) {
            try
            {
                PackageInfo pInfo = sellyapp.PackageManager.getPackageInfo(sellyapp.PackageName, 0);
                return pInfo.versionName;
            }
            catch (PackageManager.NameNotFoundException e)
            {
                sellyapp.handleException(e);
            }
            return null;
        }
        

        /// <summary>
        /// Scans the running processes for a matching pid and returns its name, or an empty string
        /// when none matches.
        /// </summary>
        private static String getAppNameByPID(Context context, int pid)
        {
            ActivityManager manager = (ActivityManager) context.getSystemService(Context.ACTIVITY_SERVICE);
            ActivityManager.RunningAppProcessInfo[] tasks = manager.getRunningAppProcesses();
            
            foreach(ActivityManager.RunningAppProcessInfo processInfo in tasks)
            {
                if(processInfo.pid == pid)
                    return processInfo.processName;
            }

            return "";
        }

        /// <summary>
        /// Splits the time elapsed since stmp (Unix milliseconds) into whole days, remaining hours
        /// and remaining minutes. Each result goes into the first slot of a one-element array. For
        /// 90,061,000 ms: days = 1 (86,400,000), the remainder 3,661,000 gives hours = 1, and the
        /// remaining 61,000 gives mins = 1. Leftover seconds are dropped.
        /// </summary>
        public static void calculateTimeDifference(long stmp, int[] days, int[] hours, int[] mins)
        {
            long diffInMillis = DateTimeHelperClass.CurrentUnixTimeMillis() - stmp;
        
            days[0] = (int)(diffInMillis / AlarmManager.INTERVAL_DAY);
            hours[0] = (int)((diffInMillis - AlarmManager.INTERVAL_DAY * days[0]) / AlarmManager.INTERVAL_HOUR);
            mins[0] = (int)((diffInMillis - AlarmManager.INTERVAL_DAY * days[0] - AlarmManager.INTERVAL_HOUR * hours[0]) / 60000L);
        }

        /// <summary>
        /// Picks one of nine localized templates by the largest unit that is at least 1, and the
        /// next smaller unit chooses among its three variants.
        /// </summary>
        public static String makeTimeDifferenceLabel(Context acontext, long stmp)
        {
            int[] days = new int[1], hours = new int[1], mins = new int[1];
            calculateTimeDifference(stmp, days, hours, mins);

            Resources res = acontext.Resources;
        
            // All nine strings are loaded and filled on every call, even though only one is
            // returned. The last two minute templates take no value.
            String[] label = new String[]{
                    res.getString(R.@string.sellyapp_fc_day_hours_1).Replace("{0}", ""+days[0]).Replace("{1}", ""+hours[0]),
                    res.getString(R.@string.sellyapp_fc_day_hours_2).Replace("{0}", ""+days[0]),
                    res.getString(R.@string.sellyapp_fc_day_hours_3).Replace("{0}", ""+days[0]),
                    res.getString(R.@string.sellyapp_fc_hours_minutes_1).Replace("{0}", ""+hours[0]).Replace("{1}", ""+mins[0]),
                    res.getString(R.@string.sellyapp_fc_hours_minutes_2).Replace("{0}", ""+hours[0]),
                    res.getString(R.@string.sellyapp_fc_hours_minutes_3).Replace("{0}", ""+hours[0]),
                    res.getString(R.@string.sellyapp_fc_minutes_1).Replace("{0}", ""+mins[0]),
                    res.getString(R.@string.sellyapp_fc_minutes_2),
                    res.getString(R.@string.sellyapp_fc_minutes_3)
                    };
            
            String ret;
            // With at least one day, the hours decide. 0 hours gives label[2], 1 hour gives
            // label[1], and otherwise label[0] is used with both numbers; for example, 2 days 5
            // hours fills {0}=2 and {1}=5.
            if(days[0] >= 1)
            {
                switch(hours[0])
                {
                    case 0:
                        ret = label[2];break;
                    case 1:
                        ret = label[1];break;
                    default:
                        ret = label[0];break;
                }
            }
            else if(hours[0] >= 1)
            {
                // Under a day but at least an hour, the minutes choose label[5], label[4] or
                // label[3] in the same way.
                switch(mins[0])
                {
                    case 0:
                        ret = label[5];break;
                    case 1:
                        ret = label[4];break;
                    default:
                        ret = label[3];break;
                }

            }
            else
            {
                // Under an hour, 0 minutes gives label[8], 1 minute gives label[7], and any other
                // count gives label[6] with the minute number.
                switch(mins[0])
                {
                    case 0:
                        ret = label[8];break;
                    case 1:
                        ret = label[7];break;
                    default:
                        ret = label[6];break;
                }
            }
                
            return ret;
        }

        public static void writeMap<V>(Hashtable<String, V> map, Parcel @out) where V : Parcelable
        {
        }

        /// <summary>
        /// Writes the keys as one string array, then each key's value. A null or empty map writes
        /// only an empty array, which readStringMap turns into an empty map.
        /// </summary>
        public static void writeStringMap(Hashtable<String, String> map, Parcel @out)
        {
            if (map != null && map.Count > 0) {
                // Keys are enumerated twice, once for CopyTo and once for foreach. The reader
                // pairs values with keys by position, so both passes must see the same order.
                var set = map.Keys;
                String[] keys = new String[set.Count];
                set.CopyTo(keys, 0);
                @out.writeStringArray(keys);
                foreach (String key in set) {
                    @out.writeString(map[key]);
                }
            }
            else {
                @out.writeStringArray(new String[0]);
            }
        }

        /// <summary>
        /// Same layout as writeStringMap with long values. Each value is unwrapped with .Value, so
        /// every entry has to be non-null.
        /// </summary>
        public static void writeLongMap(Hashtable<String, long?> map, Parcel @out)
        {
            if (map != null && map.Count > 0) {
                var set = map.Keys;
                String[] keys = new String[set.Count];
                set.CopyTo(keys, 0);
                @out.writeStringArray(keys);
                foreach (String key in set) {
                    @out.writeLong(map[key].Value);
                }
            }
            else {
                @out.writeStringArray(new String[0]);
            }
        }

        /// <summary>
        /// Expects a key array followed by a Bundle read with type. Each key's parcelable is taken
        /// from that Bundle and cast to V. A null parcel gives an empty map.
        /// </summary>
        public static Hashtable<String, V> readMap<V>(Parcel @in, Type type) where V : Parcelable
        {
            Hashtable<String, V> map = new Hashtable<String, V>();
            if (@in != null) {
                String[] keys = @in.createStringArray();
                Bundle bundle = @in.readBundle(type);
                foreach (String key in keys) {
                    map[key] = (V) (Object) bundle.getParcelable(key);
                }
            }
            return map;
        }

        /// <summary>
        /// Mirror of writeStringMap: reads the key array, then one readString per key in array
        /// order. The parcel must therefore be positioned at the key array.
        /// </summary>
        public static Hashtable<String, String> readStringMap(Parcel @in)
        {
            Hashtable<String, String> map = new Hashtable<String, String>();
            if (@in != null) {
                String[] keys = @in.createStringArray();
                foreach (String key in keys) {
                    map[key] = @in.readString();
                }
            }
            return map;
        }

        /// <summary>
        /// Mirror of writeLongMap; each readLong result is boxed into long? under its key.
        /// </summary>
        public static Hashtable<String, long?> readLongMap(Parcel @in)
        {
            Hashtable<String, long?> map = new Hashtable<String, long?>();
            if (@in != null) {
                String[] keys = @in.createStringArray();
                foreach (String key in keys) {
                    map[key] = @in.readLong();
                }
            }
            return map;
        }

        /// <summary>
        /// Refills an existing map in place from the same key-array-plus-Bundle layout as the other
        /// readMap. A null map returns before anything is read, leaving the parcel position
        /// unchanged. Otherwise the old entries are cleared even when the parcel is null.
        /// </summary>
        public static void readMap<V>(Hashtable<String, V> map, Parcel @in, Type type) where V : Parcelable
        {
            if (map == null) {
                return;
            }

            map.Clear();
            if (@in != null) {
                String[] keys = @in.createStringArray();
                Bundle bundle = @in.readBundle(type);
                foreach (String key in keys) {
                    map[key] = (V) (Object) bundle.getParcelable(key);
                }
            }
        }

        /// <summary>
        /// Compares the display's Width and Height properties; equal sides count as portrait.
        /// </summary>
        private static int getScreenOrientationOld(Activity acontext)
        {
            Display display = acontext.WindowManager.DefaultDisplay;
            if (display.Width <= display.Height) {
                return ORIENTATION_PORTRAIT;
            }
            return ORIENTATION_LANDSCAPE;
        }
            
        #pragma warning disable 162
        /// <summary>
        /// Same rule as getScreenOrientationOld, but with the size from Display.getSize filled into
        /// a Point.
        /// </summary>
        private static int getScreenOrientationNew(Activity acontext)
        {
        
            Point bounds = new Point();
            acontext.WindowManager.DefaultDisplay.getSize(bounds);
            
            if (bounds.x <= bounds.y) {
                return ORIENTATION_PORTRAIT;
            }
            return ORIENTATION_LANDSCAPE;
        }

        /// <summary>
        /// Delegates to the getSize-based variant.
        /// </summary>
        public static int getScreenOrientation(Activity acontext)
        {
            return getScreenOrientationNew(acontext);
        }
        #pragma warning restore 162

        /// <summary>
        /// Returns the display's Width and Height properties as a Point.
        /// </summary>
        private static Point getScreenSizeOld(Activity acontext)
        {
            Display display = acontext.WindowManager.DefaultDisplay;
            return new Point(display.Width, display.Height);
        }

        private static Point getScreenSizeNew(Activity acontext)
        {
            Point bounds = new Point();
            acontext.WindowManager.DefaultDisplay.getSize(bounds);
            
            return bounds;
        }


        
        #pragma warning disable 162
        /// <summary>
        /// Delegates to the getSize-based variant.
        /// </summary>
        public static Point getScreenSize(Activity acontext)
        {
            return getScreenSizeNew(acontext);
        }
        #pragma warning restore 162

        private static String GetDeviceID()
        {
            return "123456789";
        }
           
        // https://android-developers.blogspot.de/2011/03/identifying-app-installations.html
        public static String UniquePseudoID 
        {
            get
            {
                // plat is "35" followed by seven digits, each the length of a Build field modulo
                // 10. For example, a MODEL of length 12 contributes 2.
                String plat = "35" + 
                android.os.Build.BOARD.Length%10 + 
                android.os.Build.BRAND.Length%10 + 
                android.os.Build.CPU_ABI.Length%10 + 
                android.os.Build.DEVICE.Length%10 + 
                android.os.Build.MANUFACTURER.Length%10 + 
                android.os.Build.MODEL.Length%10 + 
                android.os.Build.PRODUCT.Length%10;

                String serial = null;
                
                try 
                {  
                    serial = GetDeviceID();
                    
                    if(serial != null)
                    {
                        // Appending the current time in milliseconds makes the serial, and so the
                        // resulting Guid, differ from call to call.
                        serial = serial + "." + ConvertX.ToString(DateTimeHelperClass.CurrentUnixTimeMillis());
                    }
                    
                    // The serial's hash, widened to long, supplies the eight trailing bytes of the
                    // Guid. plat's hash fills the first 32-bit field, and 11 and 13 fill the two
                    // 16-bit fields.
                    byte[] serialBytes = BitConverter.GetBytes((long) serial.GetHashCode());

                    Guid deviceUuid = new Guid(plat.GetHashCode(), 11, 13, serialBytes);
                
                    return deviceUuid.ToString();
                }
                catch (Exception /*deprecated exception*/)
                {
                    // On any exception a time-based serial is built instead. The Guid then uses 17
                    // and 19 in the 16-bit fields, so its middle fields differ from those of the
                    // normal path.
                    serial = "serial." + ConvertX.ToString(DateTimeHelperClass.CurrentUnixTimeMillis());
                }
                
                byte[] b2 = BitConverter.GetBytes((long) serial.GetHashCode());
                Guid de = new Guid(plat.GetHashCode(), 17, 19, b2);
                return de.ToString(); 
            }
       }

        /// <summary>
        /// Opens this package's store page, first through the store app's URI scheme and, if no
        /// activity handles that, through the store's web URL. googlePlay picks which pair of store
        /// URIs is used. Returns true once an activity has been started.
        /// </summary>
        public static bool openSellypingOnPlaystore(FoodApp sellyapp, Activity context, bool googlePlay)
        {
            try
            {
                context.startActivity(new Intent(Intent.ACTION_VIEW, android.net.Uri.parse((googlePlay ? "market://details?id=" : "amzn://apps/android?p=")+context.PackageName)));
                
                return true;
                
            }
            catch (ActivityNotFoundException /*ex*/)
            {
                
                try{
                    context.startActivity(new Intent(Intent.ACTION_VIEW, android.net.Uri.parse((googlePlay ? "http://play.google.com/store/apps/details?id=" : "http://www.amazon.de/gp/mas/dl/android?p=") + context.PackageName)));

                    return true;
                    
                }catch(ActivityNotFoundException e){
                    sellyapp.handleEvent(e);
                }
                catch(Exception e)
                {
                    sellyapp.handleException(e); 
                }
                
            }
            catch(Exception e)
            {
                sellyapp.handleException(e); 
            }
            return false;
        }

        /// <summary>
        /// Reads the whole file fn from the cache directory and then deletes it, so a screenshot
        /// written by takeScreenshot can be read only once. A missing file returns null.
        /// </summary>
        public static sbyte[] readScreenshot(Context context, String fn)
        {
            File filesDir = new File(context.DeferredPlatformHandler.CacheDir);
            filesDir.mkdirs();
            File file = new File(filesDir, fn);
            
            FileInputStream fis = null;
            if (!file.exists()) {
                return null;
            }
            try {
                sbyte[] data = new sbyte[(int) file.length()];
                fis = new FileInputStream(file);
                fis.read(data);
                fis.close();
                // Clearing fis after closing it keeps the finally block from closing it a second
                // time.
                fis = null;
                file.delete();
                return data;
            }
            finally
            {
                try {
                    if (fis != null) {
                        fis.close();
                    }
                }
                catch (Exception /*ex*/) {
                    
                }
            }
        }

        /// <summary>
        /// Renders the view with ResourceID, scales it and stores it as a JPEG at quality 90 named
        /// fn in the cache directory, overwriting any earlier file. A null fn, a bitmap that could
        /// not be created or a zero-sized view writes nothing.
        /// </summary>
        public static void takeScreenshot(Activity activity, int ResourceID, string fn)
        {
            if (fn == null)
            {
                return;
            }
            Point[] size = new Point[] { new Point(0, 0) };

            Bitmap bitmap = loadBitmapFromView(activity, activity.findViewById(ResourceID), size);

            if (bitmap == null) {
                return;
            }

            if (size[0].x <= 0) {
                return;
            }

            if (size[0].y <= 0) {
                return;
            }

            // Portrait or square views are capped at 480 px high and landscape views at 360 px,
            // and the width keeps the aspect ratio. 1080x1920 becomes 270x480 and 1920x1080
            // becomes 640x360. Smaller views keep their own height, so nothing is scaled up.
            int iconslotheight = size[0].y >= size[0].x ? Math.Min(size[0].y, 480) : Math.Min(size[0].y, 360);

            int iconslotwidth = (int) ((float) iconslotheight/(float) size[0].y*size[0].x);
            Bitmap resizedBitmap = Bitmap.createScaledBitmap(bitmap, iconslotwidth, iconslotheight, false); 

        

            
            File filesDir = new File(activity.DeferredPlatformHandler.CacheDir);
            filesDir.mkdirs();

            File file = new File(filesDir, fn);
            
            
            FileOutputStream fos = null;
            ByteArrayOutputStream bos = null;
            try {

                
                // The JPEG is encoded fully into memory before the file is opened, so an encoding
                // failure leaves any previous file untouched.
                bos = new ByteArrayOutputStream();
                resizedBitmap.compress(Bitmap.CompressFormat.JPEG, 90, bos);
                sbyte[] bitmapdata = bos.toByteArray();
                bos.close();
                bos = null;
                
                
                fos = new FileOutputStream(file);
                fos.write(bitmapdata);
                fos.flush();
                fos.close();
                fos = null;
            }
            finally
            {
                // Each cleanup step has its own try, so one failing step does not skip the others.
                // Both bitmaps are recycled after every attempt, successful or not.
                try {
                    if (bos != null) {
                        bos.close();
                    }
                }
                catch (Exception /*ex*/) {
                    
                }
                try {
                    if (fos != null) {
                        fos.close();
                    }
                }
                catch (Exception /*ex*/) {
                    
                }

                try {
                    bitmap.recycle();
                }
                catch (Exception /*ex*/)
                {
                }

                try {
                    resizedBitmap.recycle();
                }
                catch (Exception /*ex*/)
                {
                }

            }
        }

        public static Bitmap loadBitmapFromView(Context context, View v, Point[] size)
        {
            // The view's size is stored in size[0] before it is checked, so callers see the
            // measured size even when null is returned for a zero width or height.
            size[0] = new Point(v.Width, v.Height);
            
            if (size[0].x <= 0) {
                return null;
            }

            if (size[0].y <= 0) {
                return null;
            }
            // ARGB_4444 uses two bytes per pixel. The white fill makes transparent areas of the
            // view come out white.
            Bitmap b = Bitmap.createBitmap(size[0].x, size[0].y, Bitmap.Config.ARGB_4444);
            Canvas c = new Canvas(b); //attach the canvas to the bitmap      
            c.drawColor(Color.White);         // cover background with white color

            v.draw(c);
            
            return b;
        }

        public static FoodAppDistributionChannel getDistributionChannel(FoodApp sellyapp)
        {
            return sellyapp.getMSDistributionChannel();
        }

        /// <summary>
        /// True only when the version name ends in "-beta" exactly, case-sensitively; a missing or
        /// empty name counts as not beta.
        /// </summary>
        public static bool isBetaRelease(FoodApp sellyapp)
        {
            String vname = getVersionName(sellyapp);
            if(String.IsNullOrEmpty(vname))
                return false;
        
            return vname.EndsWith("-beta", StringComparison.Ordinal);
        }

        public static int getAgeInDays(long ageInMillis)
        {
            // Truncating division, so 129,600,000 ms (36 hours) gives 1 day.
            return (int) ((ageInMillis/1000L/60/60/24));
        }

        public static bool isValidEmailAddress(string emailAddress)
        {
            if(String.IsNullOrEmpty(emailAddress))
                return false;
        
            Regex validator = new Regex("^[a-zA-Z0-9_.+-]+@[a-zA-Z0-9-]+\\.[a-zA-Z0-9-.]+$");
            return validator.IsMatch(emailAddress.Trim());
        }

        /// <summary>
        /// Accepts 7 to 14 digits after trimming and checks the last digit as a mod-10 check digit
        /// over the rest. "1234565" passes because the first six digits give check digit 5. Any
        /// exception while parsing is logged and gives false.
        /// </summary>
        public static bool mightBeGTIN(string aquery)
        {
            try
            {
                if(String.IsNullOrEmpty(aquery))
                    return false;
            
                string q = aquery.Trim();
                Regex regex1 = new Regex("^\\d{7,14}$");
                if(!regex1.IsMatch(q.Trim()))
                    return false;
            
      		
                int[] digits = new int[q.Length-1];
                int checkSum = int.Parse(q.Substring(q.Length-1));
                for(int i=0;i<digits.Length;i++)
                {
                    digits[i] = int.Parse(q.Substring(i, 1));
                }
      		
                return calc_checksumDigit(digits) == checkSum;
            }
            catch(Exception ex)
            {
                Log.e(LOGTAG, "unhandled exception", ex);
            }
        
            return false;
        }
   
        /// <summary>
        /// Weights the digits 3, 1, 3, ... starting from the rightmost and returns what is needed
        /// to reach the next multiple of ten. For 1,2,3,4,5,6 the sum is 6*3+5+4*3+3+2*3+1 = 45, so
        /// the result is 5.
        /// </summary>
        private static int calc_checksumDigit(int[] digits)
        {
      
  		
            int weightedSum = 0;

            int factor = 3;
            for (int i=digits.Length-1; i >= 0; i--)
            {
                weightedSum += digits[i]*factor;
                factor  = factor == 3 ? 1 : 3;
            }
      
            int checksum = (10 - (weightedSum % 10)) % 10;
            return checksum;
        }

        /// <summary>
        /// Hands the URL to whatever activity handles ACTION_VIEW. A null URL is ignored, and
        /// failures such as a missing handler go to handleException.
        /// </summary>
        public static void openURL(FoodApp sellyapp, Activity activity, string aurl)
        {
            try
            {
                if (aurl == null)
                {
                    return;
                }

                Intent browserIntent = new Intent(Intent.ACTION_VIEW, android.net.Uri.parse(aurl));
                activity.startActivity(browserIntent);
                
            }catch(Exception frkEx)
            {
                sellyapp.handleException(frkEx); 
            }
        }



        /// <summary>
        /// Lower-cases first, so capital umlauts are replaced too: "Ärger" becomes "aerger". Null
        /// gives an empty string.
        /// </summary>
        public static String replaceUml(String p)
        {
            return p == null ? "" : p.ToLower().Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue").Replace("ß", "ss");
        }

        /// <summary>
        /// Returns the language cached on the PresentationModel, or on first use takes the
        /// two-letter code of the current culture and caches it.
        /// </summary>
        public static String getCurrentISOLanguage(FoodApp sellyapp)
        {
            try
            {
                if (sellyapp.PresentationModel.CurrentISOLanguage != null) {
                    return sellyapp.PresentationModel.CurrentISOLanguage;
                }

                CultureInfo currentLocale = CultureInfo.CurrentCulture;
                // The RegionInfo itself is discarded; it matters only in that an exception from
                // its construction sends the method to the "en" fallback.
                new RegionInfo(currentLocale.Name);
                string iso2 = currentLocale.TwoLetterISOLanguageName;
                sellyapp.PresentationModel.CurrentISOLanguage = iso2;

            }
            catch(Exception ex)
            {
                sellyapp.handleException(ex);
                sellyapp.PresentationModel.CurrentISOLanguage = "en";
            }
            
            return sellyapp.PresentationModel.CurrentISOLanguage;
        }

        /// <summary>
        /// Only the Windows target returns true.
        /// </summary>
        public static bool isLaunchExternalURIsSupported()
        {
            switch(BrarivanDevice.OS)
            {
                case BrarivanTargetPlatform.Windows:
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Returns true, meaning restricted, when there is no app, no credentials or no user name.
        /// It also returns true when the user name lower-cases to "appstoretest", or when the
        /// platform is not one of the four listed targets. An exception also yields true after
        /// being reported.
        /// </summary>
        public static bool isRestrictedBSTToTrainingOnly(FoodApp sellyapp) {
            try
            {
                if (sellyapp == null) {
                    return true;
                }
                if (sellyapp.UserCredentials == null) {
                    return true;
                }
                if(sellyapp.UserCredentials.usr == null) {
                    return true;
                }
        
                if ("appstoretest".Equals(sellyapp.UserCredentials.usr.ToLower())) {
                    return true;
                }

                switch (BrarivanDevice.OS)
                {
				
                    case BrarivanTargetPlatform.iOS:
                    case BrarivanTargetPlatform.Android:
                    case BrarivanTargetPlatform.WinPhone:
                    case BrarivanTargetPlatform.Windows:
                        return false;
                    default:
                        return true;
                }
            }catch(Exception ex)
            {
                sellyapp.handleException(ex);
            }
        
            return true;
        }

        /// <summary>
        /// Joins with commas the plain-string ids of all list entries not equal to intentedLIF. For
        /// example, ids 5, 7 and 9 with the 7 entry excluded give "5,9". If no ids remain, the
        /// result is null rather than an empty string.
        /// </summary>
        public static string getELLsWithoutSelected(ELLSearchModel ellmodel, LIF intentedLIF)
        {
            string ret = "";
            int counter = 0;
            foreach(LIF lif in ellmodel.List)
            {
                if(!lif.Equals(intentedLIF))
                {
                    if(counter > 0)
                    {
                        ret += ",";
                    }
                    ret += lif.id.toPlainString();
                    counter += 1;
                }
            }
        
            if(!String.IsNullOrEmpty(ret))
            {
                return ret;
            }
        
            return null;
        }
    }
}
