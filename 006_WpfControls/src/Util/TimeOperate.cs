/*
 * Rounds a DateTime back to the start of its year, month or week, or forward to its month's last
 * day, always dropping the time of day.
 */
using System;

namespace Util
{
    /// <summary>
    /// Each result is midnight of the day found; weeks start on Monday.
    /// </summary>
    public static class TimeOperate
    {
        public static DateTime GetFirstDayOfYear(DateTime dt)
        {
            return new DateTime(dt.Year, 1, 1);
        }

        public static DateTime GetFirstDayOfMonth(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, 1);
        }

        public static DateTime GetLastDayOfMonth(DateTime dt)
        {
            return GetFirstDayOfMonth(dt).AddMonths(1).AddDays(-1);
        }

        public static DateTime GetFirstDayOfWeek(DateTime dt)
        {
            // DayOfWeek counts from Sunday as 0, so Sunday goes back (0 + 6) % 7 = 6 days and
            // Wednesday (3) goes back 2.
            int daysFromMonday = ((int)dt.DayOfWeek + 6) % 7;
            return dt.Date.AddDays(-daysFromMonday);
        }
    }
}
