/*
 * Date texts shown in the lists.
 */
using System;

namespace Common
{
    public static class DateFormatHelper
    {
        /// <summary>
        /// The date alone, as yyyy-MM-dd.
        /// </summary>
        public static string ToOnlyDateString(DateTime time)
        {
            return time.ToString("yyyy-MM-dd");
        }
    }
}
