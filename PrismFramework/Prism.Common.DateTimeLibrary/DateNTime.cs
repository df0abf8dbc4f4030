/*
 * Converts between date text and whole seconds from 1970-01-01 (unspecified kind), rounding down;
 * for example "1970-01-02" gives 86400, and 86400 gives "01/02/1970 00:00:00".
 */
using System;
using System.Globalization;

namespace Prism.Common.DateTimeLibrary
{
    /// <summary>
    /// Date "ticks" are whole seconds since 1970-01-01.
    /// </summary>
    public static class DateNTime
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        /// <summary>
        /// Text that is no date gives 0.
        /// </summary>
        public static double ConvertDateTimeToTicks(string dateTime)
        {
            DateTime value;
            if (!DateTime.TryParse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
            {
                return 0;
            }
            // Floor drops fractions, so dates before 1970 come out negative: 1.5 seconds before
            // 1970 gives -2.
            return Math.Floor((value - Epoch).TotalSeconds);
        }

        public static string ConvertTicksToDateTime(double ticks)
        {
            return Epoch.AddSeconds(ticks).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
