/*
 * Formats DateTime values as text with a fixed composite pattern, either date-only (the private
 * default) or date and time, converting to local time first.
 */
using System;

namespace com.selriro.brarivan.toolkit.com.selriro.brarivan.j2pcl.text
{
    public sealed class DateFormat
    {
        private readonly String pattern;
        /// <summary>
        /// Day/month/year pattern, reachable only from inside this class.
        /// </summary>
        private DateFormat() : this("{0:dd/MM/yyyy}")
        {
        }
        private DateFormat(String fmt)
        {
            pattern = fmt;
        }
        /// <summary>
        /// Returns a new instance on each call; the pattern gives, for example, 05/03/2021
        /// 14:07:09.
        /// </summary>
        internal static DateFormat getDateTimeInstance()
        {
            return new DateFormat("{0:dd/MM/yyyy HH:mm:ss}");
        }
        internal String format(DateTime dateTime)
        {
            // ToLocalTime treats a value of Unspecified kind as UTC, so such values are shifted by
            // the local offset before formatting.
            return String.Format(pattern, dateTime.ToLocalTime());
        }
    }
}
