/*
 * Answers resource queries by delegating display metrics, string lookup and text measurement to a
 * deferred provider and font, both set together through setDeferredResources. Without a provider
 * it falls back to 800 by 600 metrics, a zero-size bounding rectangle and empty strings. Lookups
 * by integer id return fixed values.
 */
using System;
using global::android.content.res;
using global::android.graphics.drawable;
using global::android.util;
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{

    public class DefaultResources : Resources
    {
        private readonly FoodApp _foodapp;
        /// <summary>
        /// Both statics are shared by every instance and are replaced together by
        /// setDeferredResources.
        /// </summary>
        private static IDeferredResources deferredResources = null;
        private static object uifont = null;

        public static void setDeferredResources(IDeferredResources res, object basefont)
        {
            DefaultResources.deferredResources = res;
            DefaultResources.uifont = basefont;
        }

        public DefaultResources(FoodApp foodapp)
        {
            this._foodapp = foodapp;
        }

        public override float getDimension(int i)
        {
            return 50;
        }

        public override DisplayMetrics DisplayMetrics
        {
            get
            {
                if (deferredResources != null)
                {
                    return deferredResources.getDisplayMetrics();
                }
                else
                {
                    // A new fallback object is built on each read, so changes a caller makes to it
                    // are not kept.
                    DisplayMetrics dm = new DisplayMetrics();
                    dm.widthPixels = 800;
                    dm.heightPixels = 600;
                    return dm;
                }
            }
        }

        public override BitmapDrawable getDrawable(int i)
        {
            return null;
        }

        public override string getString(int i)
        {
            return "unknown res string";
        }

        public override string getString(string resid)
        {
            try
            {
                string s = null;
                if (deferredResources != null)
                {
                    s = deferredResources.getString(resid);
                }
                if (s == null)
                {
                    throw new ArgumentException("unable to find string resource for " + resid);
                }
                if (s.StartsWith("@string/"))
                {
                    return getString(s.Substring("@string/".Length));
                }
                else
                {
                    return s;
                }
            }
            catch (Exception t)
            {
               _foodapp.handleException(t);
            }
            return "";
        }

        /// <summary>
        /// Passes the stored font along with the size and text; without a provider it returns a
        /// two-element array of zeros.
        /// </summary>
        public override double[] GetBoundingRect(double width, double height, string teststring)
        {
            if (deferredResources != null)
            {
                return deferredResources.GetBoundingRect(width, height, teststring, uifont);
            }
            else
            {
                return new double[2];
            }
        }
    }
}
