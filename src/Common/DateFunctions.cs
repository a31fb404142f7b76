using System;
using System.Collections.Generic;

namespace GalriMex.Platform.Common
{
    public static class DateFunctions
    {
        /// <summary>
        /// Generate a range between two dates
        /// </summary>
        public static IList<DateTime> GetDatesBetween(DateTime start, DateTime end)
        {
            // Equal start and end dates give a single-element list.
            if (start > end)
            {
                throw new ArgumentException("Start date cannot be after End date");
            }

            var list = new List<DateTime>();

            // Steps in whole days from start and keeps its time of day, so end is included only if
            // it is reached at that time. Start 10:00 on the 1st and end 09:00 on the 3rd yield
            // the 1st and the 2nd.
            for (DateTime i = start; i <= end; i = i.AddDays(1))
            {
                list.Add(i);
            }

            return list;
        }

        /// <summary>
        /// Check to see if a date is between two dates inclusive
        /// </summary>
        public static bool IsDateBetween(DateTime date, DateTime dateFrom, DateTime dateTo)
        {
            // Compares calendar dates only, ignoring time and Kind; both bounds are inclusive.
            return (date.Date <= dateTo.Date) && (date.Date >= dateFrom.Date);
        }

        public static void test()
        {
            
        }

        /// <summary>
        /// Get the start of a week in the date's culture (SUN)
        /// </summary>
        public static System.DateTime StartOfWeek(this System.DateTime dt, System.DayOfWeek startOfWeek = System.DayOfWeek.Sunday)
        {
            // Adding 7 keeps the operand non-negative, because C# % keeps the sign. A Wednesday
            // with a Sunday start gives (7+3)%7 = 3, so the result steps back 3 days to midnight.
            int diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
            return dt.AddDays(-1 * diff).Date;
        }

        /// <summary>
        /// Get the end of the week in the date's culture (SAT)
        /// </summary>
        public static System.DateTime EndOfWeek(this System.DateTime dt, System.DayOfWeek startOfWeek = System.DayOfWeek.Saturday)
        {
            // Here the parameter is the last day of the week. A Wednesday with Saturday gives
            // (7-(3-6))%7 = 3, so the result is Saturday; a Saturday gives 0.
            int diff = (7 - (dt.DayOfWeek - startOfWeek)) % 7;
            return dt.AddDays(diff).Date;
        }

        /// <summary>
        /// Checks if the <see cref="DateTime"/> instance has "midnight time". This is when all time fields except "date"
        /// (e.g. day/month/year) are set to zero, but NOTE: make sure that Kind is Unspecified!
        /// </summary>
        public static bool IsValidDateOnly(this DateTime dt)
        {
            // Utc or Local values fail even at midnight.
            return (dt.Kind == DateTimeKind.Unspecified) && (dt.TimeOfDay == TimeSpan.Zero);
        }

        public static bool IsValidNullableDateOnly(this DateTime? dt)
        {
            // A null value counts as valid.
            bool ret = true;
            if (dt.HasValue)
            {
                ret = IsValidDateOnly(dt.Value);
            }

            return ret;
        }

        /// <summary>
        /// Checks if the <see cref="DateTimeOffset"/> instance has "midnight time". This is when all time fields except "date"
        /// (e.g. day/month/year) are set to zero.
        /// </summary>
        public static bool IsValidDateOnly(this DateTimeOffset dt)
        {
            // Only the clock time in the value's own offset is checked, so 00:00 at +02:00 passes.
            return (dt.TimeOfDay == TimeSpan.Zero);
        }

        public static bool IsValidNullableDateOnly(this DateTimeOffset? dt)
        {
            return !dt.HasValue || IsValidDateOnly(dt.Value);
        }

        public static bool IsDateUTCMidnight(this DateTimeOffset dt)
        {
            // After ToUniversalTime the offset is always zero, so only the UTC time of day
            // decides. 00:00 at +02:00 is 22:00 UTC and fails.
            DateTimeOffset dtAdjusted = dt.ToUniversalTime();
            return dtAdjusted.TimeOfDay == TimeSpan.Zero && dtAdjusted.Offset == TimeSpan.Zero;
        }
    }
}
