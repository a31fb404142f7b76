/*
 * Extension methods for formatting a DateTime and turning date values into midnight or ISO
 * date-only form.
 */
using System;

namespace GalriMex.Platform.Common.Extensions
{
    public static class DateTimeExtensions
    {
        public static string ToHoursColonMinutes(this DateTime dt)
        {
            return dt.ToString("HH:mm");
        }

        /// <summary>
        /// Keeps the calendar day as seen in dt's own offset and sets the offset to zero. A time at
        /// 23:00 with offset -05:00 becomes midnight of that same day at +00:00.
        /// </summary>
        public static DateTimeOffset UtcMidnight(this DateTimeOffset dt)
        {
            return new DateTimeOffset(dt.Year, dt.Month, dt.Day, 0, 0, 0, TimeSpan.Zero);
        }

        public static string GetKindUnspecifiedDateOnlyAsISOString(this DateTime dt)
        {
            // Requires Kind Unspecified and a zero time of day. Anything else throws rather than
            // being converted.
            if (!DateFunctions.IsValidNullableDateOnly(dt))
            {
                throw new Exception($"Invalid DateTime ({dt}, Kind = {dt.Kind}) - expected {nameof(DateTimeKind)}.{nameof(DateTimeKind.Unspecified)} and zero Time.");
            }

            // D4 and D2 zero-pad each part, giving yyyy-MM-dd.
            return $"{dt.Year:D4}-{dt.Month:D2}-{dt.Day:D2}";
        }

        public static string GetKindUnspecifiedDateOnlyAsISOString(this DateTime? dt)
        {
            string ret = null;

            if (dt != null)
            {
                ret = dt.Value.GetKindUnspecifiedDateOnlyAsISOString();
            }

            return ret;
        }
    }
}
