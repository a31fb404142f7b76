using GalriMex.Platform.Common.Extensions;
using System;

namespace GalriMex.Platform.Common
{
    public static class NameFormatters
    {
        public const string DefaultValue = "[none]";

        /// <summary>
        /// Maximum length of a word abbreviation, for example an abbreviation of a job title
        /// </summary>
        public const int MAX_WORD_ABBREVIATION_LENGTH = 5;  // This should fit in a NVARCHAR(5) so no issue with formats larger than a few chars, increase as needed

        /// <summary>
        /// Get a full name from first name and last name, trimming the last name for any null or blank results
        /// </summary>
        public static string GetFullName(string firstName, string lastName)
        {
            // Null names become empty so that Trim does not throw.
            firstName = firstName ?? string.Empty;
            lastName = lastName ?? string.Empty;

            string fullName = firstName.Trim() + " " + lastName.Trim();
            // The second Trim removes the joining space when one part is empty, so "Ann" with a
            // null last name gives "Ann".
            fullName = fullName.Trim();

            if (string.IsNullOrWhiteSpace(fullName))
            {
                // When both parts are blank, the result is "[none]" rather than an empty string.
                fullName = DefaultValue;
            }

            return fullName;
        }

        /// <summary>
        /// Takes an input string and parses it out into an uppercase abbreviation for use either for job titles, roles, etc
        /// Strips all punctuation and limits to a number of letters
        /// </summary>
        public static string ToTextTitleAbbreviation(this string title)
        {
            if (string.IsNullOrWhiteSpace(title))
            {
                return string.Empty;
            }

            string abbreviation = string.Empty;

            // Everything except ASCII letters, digits and spaces is removed before splitting.
            // "Senior Vice-President" becomes the two words "Senior" and "VicePresident".
            string[] words = title.ToAlphaNumericOrSpaceOnly().Split(' ', StringSplitOptions.RemoveEmptyEntries);

            // Several words give their uppercase initials, capped at five, so "A B C D E F" gives
            // "ABCDE".
            if (words.Length > 1)
            {
                // collect the first letter of each word and append it to the abbreviation
                foreach (string word in words)
                {
                    abbreviation += word.Substring(0, 1).ToUpper();
                }

                if (abbreviation.Length > MAX_WORD_ABBREVIATION_LENGTH)
                {
                    abbreviation = abbreviation.Substring(0, MAX_WORD_ABBREVIATION_LENGTH);
                }
            }
            else if (words.Length == 1)
            {
                // A single word gives its first two letters uppercased, so "Manager" gives "MA".
                // Input made only of punctuation leaves no words and returns empty.
                string entry = words[0];

                // single word title, take first 2 letters
                if (entry.Length > 1)
                {
                    abbreviation = entry.Substring(0, 2).ToUpper();
                }
                else
                {
                    abbreviation = entry.Substring(0, 1).ToUpper();
                }
            }

            return abbreviation;
        }
    }
}
