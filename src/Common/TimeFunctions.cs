using System;

namespace GalriMex.Platform.Common
{
    public static class TimeFunctions
    {
        /// <summary>
        /// Decimal hours to Text for HH:MM
        /// </summary>
        /// <param name="hours">decimal hours</param>
        public static string DecimalHoursToHoursColonMinutes(decimal hours)
        {
            // Whole days are counted into the hours. 1.75 gives "01:45", and 25.5 gives "25:30".
            TimeSpan span = TimeSpan.FromHours(Convert.ToDouble(hours));
            return (span.Days * TimeSpan.HoursPerDay + span.Hours).ToString("00") + span.ToString(@"\:mm");
        }

        /// <summary>
        /// Given an array of decimal hours, return a string with the sum as HH:MM
        /// </summary>
        /// <param name="hours">params array of decimal hours</param>
        public static string SumHoursToHoursColonMinutes(params decimal[] hours)
        {
            // Minutes are summed first and formatted once. An empty array gives "00:00", and
            // totals of 24 hours or more keep their whole days, so 20 plus 5 gives "25:00".
            double totalMinutes = 0;

            foreach (var hour in hours)
            {
                TimeSpan span = TimeSpan.FromHours(Convert.ToDouble(hour));
                totalMinutes += span.TotalMinutes;
            }
            TimeSpan spanMinutes = TimeSpan.FromMinutes(totalMinutes);

            return (spanMinutes.Days * TimeSpan.HoursPerDay + spanMinutes.Hours).ToString("00") + spanMinutes.ToString(@"\:mm");
        }
    }
}
