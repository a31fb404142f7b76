/*
 * Unit tests fix the exact behaviour of the shared date, time, text, collection and name helpers.
 * They cover inclusive day ranges and week bounds, and date-only checks that refuse a time part, a
 * Utc kind or, for UTC midnight, a non-zero offset. They also cover decimal hours as
 * hours-colon-minutes, blank-input fallbacks for the text helpers, shuffling and natural ordering,
 * and full-name and title-abbreviation formatting. Each test builds its input inline and compares
 * against literal expected values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalriMex.Platform.Common;
using GalriMex.Platform.Common.Extensions;
using Xunit;

namespace GalriMex.Platform.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// A Wednesday at midnight with Unspecified kind; its week runs from the Sunday three days
        /// earlier to the Saturday three days later.
        /// </summary>
        static readonly DateTime Wednesday = new DateTime(2026, 12, 9);

        [Fact]
        public void DateRangesAndWeeks()
        {
            // Both bounds are included, so Wednesday through Friday yields three dates.
            Assert.Equal(3, DateFunctions.GetDatesBetween(Wednesday, Wednesday.AddDays(2)).Count);
            // The end bound covers its whole day: 23:00 on the end day is inside, but midnight of
            // the following day is not.
            Assert.True(DateFunctions.IsDateBetween(Wednesday.AddHours(23), Wednesday, Wednesday));
            Assert.False(DateFunctions.IsDateBetween(Wednesday.AddDays(1), Wednesday, Wednesday));
            // The time of day is dropped, so 15:00 on Wednesday maps to Sunday midnight, and
            // EndOfWeek gives Saturday midnight rather than the end of that day.
            Assert.Equal(new DateTime(2026, 12, 6), Wednesday.AddHours(15).StartOfWeek());
            Assert.Equal(new DateTime(2026, 12, 12), Wednesday.AddHours(15).EndOfWeek());
        }

        [Fact]
        public void DateRangeStepsWholeDaysAndRefusesReversedBounds()
        {
            // Steps are whole days from the start and keep its time: starting at 10:00 with the
            // end 57 hours later gives +10h and +34h, and the next step at +58h passes the end.
            Assert.Equal(new[] { Wednesday.AddHours(10), Wednesday.AddHours(34) },
                DateFunctions.GetDatesBetween(Wednesday.AddHours(10), Wednesday.AddHours(57)));
            // An end before the start throws ArgumentException instead of returning an empty list.
            Assert.Throws<ArgumentException>(() => DateFunctions.GetDatesBetween(Wednesday, Wednesday.AddDays(-1)));
        }

        [Fact]
        public void WeekBoundsFromTheFirstAndLastDay()
        {
            var sunday = new DateTime(2026, 12, 6);
            var saturday = new DateTime(2026, 12, 12);
            Assert.Equal(sunday, sunday.StartOfWeek());
            Assert.Equal(sunday, saturday.StartOfWeek());
            Assert.Equal(saturday, sunday.EndOfWeek());
            Assert.Equal(saturday, saturday.EndOfWeek());
            // The optional first day moves the week start: a Sunday with Monday as the first day
            // goes back six days to the previous Monday.
            Assert.Equal(new DateTime(2026, 11, 30), sunday.StartOfWeek(DayOfWeek.Monday));
        }

        [Fact]
        public void DateOnlyChecksAndIsoDates()
        {
            Assert.True(Wednesday.IsValidDateOnly());
            // A null nullable value counts as valid, but a value one minute past midnight does
            // not.
            Assert.True(((DateTime?)null).IsValidNullableDateOnly());
            Assert.False(((DateTime?)Wednesday.AddMinutes(1)).IsValidNullableDateOnly());
            // The DateTimeOffset date-only check accepts midnight at any offset, while
            // IsDateUTCMidnight also needs a zero offset.
            Assert.True(new DateTimeOffset(Wednesday, TimeSpan.FromHours(2)).IsValidDateOnly());
            Assert.True(((DateTimeOffset?)null).IsValidNullableDateOnly());
            Assert.True(new DateTimeOffset(Wednesday, TimeSpan.Zero).IsDateUTCMidnight());
            // UtcMidnight keeps the date as written, not the UTC date: 23:00 at -5 hours is 04:00
            // the next day in UTC, yet the result is Wednesday midnight at offset zero.
            Assert.Equal(new DateTimeOffset(Wednesday, TimeSpan.Zero),
                new DateTimeOffset(Wednesday.AddHours(23), TimeSpan.FromHours(-5)).UtcMidnight());
            // 15.5 hours past midnight formats as "15:30".
            Assert.Equal("15:30", Wednesday.AddHours(15.5).ToHoursColonMinutes());
            Assert.Equal("2026-12-09", Wednesday.GetKindUnspecifiedDateOnlyAsISOString());
            Assert.Equal("2026-12-09", ((DateTime?)Wednesday).GetKindUnspecifiedDateOnlyAsISOString());
            Assert.Null(((DateTime?)null).GetKindUnspecifiedDateOnlyAsISOString());
        }

        [Fact]
        public void DateOnlyRefusesKindAndTimeAndOffsetMidnight()
        {
            var utc = DateTime.SpecifyKind(Wednesday, DateTimeKind.Utc);
            Assert.False(utc.IsValidDateOnly());
            Assert.False(Wednesday.AddSeconds(1).IsValidDateOnly());
            Assert.False(new DateTimeOffset(Wednesday, TimeSpan.FromHours(2)).IsDateUTCMidnight());
            // A Utc kind makes the ISO date helper throw a plain Exception rather than convert.
            Assert.Throws<Exception>(() => utc.GetKindUnspecifiedDateOnlyAsISOString());
        }

        [Fact]
        public void HoursAsHoursColonMinutes()
        {
            // 1.75 hours is 1 hour plus 0.75 × 60 = 45 minutes, giving "01:45".
            Assert.Equal("01:45", TimeFunctions.DecimalHoursToHoursColonMinutes(1.75m));
            Assert.Equal("02:15", TimeFunctions.SumHoursToHoursColonMinutes(1.5m, 0.75m));
            // With no arguments the sum is zero, giving "00:00"; sums past 24 keep counting hours,
            // so five 8s give "40:00".
            Assert.Equal("00:00", TimeFunctions.SumHoursToHoursColonMinutes());
            Assert.Equal("40:00", TimeFunctions.SumHoursToHoursColonMinutes(8m, 8m, 8m, 8m, 8m));
        }

        [Fact]
        public void TextHelpers()
        {
            Assert.Equal("firstName", "FirstName".MakeFirstLetterLowerCase());
            // Blank or whitespace input falls back to "[n/a]" or the empty string, and other input
            // is trimmed.
            Assert.Equal("[n/a]", " ".ValueOrNA());
            Assert.Equal("x", " x ".ValueOrNA());
            Assert.Equal(string.Empty, ((string)null).ValueOrBlank());
            Assert.Equal("x", " x ".ValueOrBlank());
            // Both parts are trimmed and joined with " - ", and a blank extension leaves the
            // trimmed value alone.
            Assert.Equal("A - B", "A ".ValueOrExtensionWithDelimiter(" B"));
            Assert.Equal("A", " A".ValueOrExtensionWithDelimiter(" "));
            Assert.Equal("aGk=", "hi".ToBase64String());
            Assert.Equal("hi", "aGk=".FromBase64String());
            // The three filters keep letters and digits and differ only in keeping spaces, nothing
            // else, or dashes.
            Assert.Equal("ab c1", "a-b c1!".ToAlphaNumericOrSpaceOnly());
            Assert.Equal("abc1", "a-b c1!".ToAlphaNumericOnly());
            Assert.Equal("a-bc1", "a-b c1!".ToAlphaNumericOrDashOnly());
            Assert.Equal("First Name", "FirstName".ToFriendlyCase());
            // Empty entries are dropped, so the leading and doubled commas add nothing.
            Assert.Equal(new[] { "a", "b", "c" }, ",a,b,,c".RemoveRegexPatternAndSplit("[,;]"));
            // ValueAsString gives the underlying number, which is 5 for Friday.
            Assert.Equal("5", DayOfWeek.Friday.ValueAsString());
        }

        [Fact]
        public void TextHelpersOnBlankInput()
        {
            // Blank or null input gives the empty string, but text that is not Base64 throws
            // FormatException.
            Assert.Equal(string.Empty, " ".ToBase64String());
            Assert.Equal(string.Empty, ((string)null).FromBase64String());
            Assert.Throws<FormatException>(() => "not base64!".FromBase64String());
            Assert.Equal(string.Empty, ((string)null).ToAlphaNumericOnly());
            Assert.Equal(string.Empty, " ".ToFriendlyCase());
            Assert.Empty(" ".RemoveRegexPatternAndSplit(","));
        }

        [Fact]
        public void CollectionOrder()
        {
            var items = new List<int> { 1, 2, 3, 4, 5 };
            // Shuffle returns a different list object holding the same items.
            var shuffled = items.Shuffle();
            Assert.NotSame(items, shuffled);
            Assert.Equal(items, shuffled.OrderBy(i => i));
            // Digit runs compare as numbers, so "a2" sorts before "a10"; a comparer may be passed
            // for the non-digit parts.
            Assert.Equal(new[] { "a2", "a10", "b1" }, new[] { "b1", "a10", "a2" }.OrderByNatural(s => s));
            Assert.Equal(new[] { "x", "y" }, new[] { "y", "x" }.OrderByNatural(s => s, StringComparer.Ordinal));
        }

        [Fact]
        public void Names()
        {
            Assert.Equal("Ann Lee", NameFormatters.GetFullName(" Ann ", "Lee "));
            Assert.Equal("Ann", NameFormatters.GetFullName("Ann", null));
            // A blank first name with no last name falls back to NameFormatters.DefaultValue.
            Assert.Equal(NameFormatters.DefaultValue, NameFormatters.GetFullName(" ", null));
            // Each space-separated word gives its first letter, uppercased, and a hyphenated word
            // gives only one letter; a single word gives its first two letters.
            Assert.Equal("SVOS", "Senior Vice-President of Sales".ToTextTitleAbbreviation());
            Assert.Equal("MA", "manager".ToTextTitleAbbreviation());
        }

        [Fact]
        public void TitleAbbreviationLimits()
        {
            // The result is capped at five letters, punctuation is ignored, and input with no
            // letters gives the empty string.
            Assert.Equal("ABCDE", "a b c d e f".ToTextTitleAbbreviation());
            Assert.Equal("Q", "q!".ToTextTitleAbbreviation());
            Assert.Equal(string.Empty, "--".ToTextTitleAbbreviation());
            Assert.Equal(string.Empty, " ".ToTextTitleAbbreviation());
        }
    }
}
