/*
 * String helpers for case changes, blank handling, Base64 round trips, character filtering and
 * splitting. Most of them turn null or blank input into an empty string or a placeholder instead
 * of throwing.
 */
using System;
using System.Text.RegularExpressions;

namespace GalriMex.Platform.Common.Extensions
{
    public static class StringExtensions
    {
        public static string MakeFirstLetterLowerCase(this string str)
        {
            // A single-character string is returned unchanged.
            if (!string.IsNullOrEmpty(str) && str.Length > 1)
            {
                return char.ToLowerInvariant(str[0]) + str.Substring(1);
            }
            return str;
        }

        public static string ValueOrNA(this string value)
        {
            // Whitespace-only input counts as missing here and gives the placeholder.
            if (string.IsNullOrWhiteSpace(value))
            {
                return "[n/a]";
            }
            else
            {
                return value.Trim();
            }
        }

        public static string ValueOrBlank(this string value)
        {
            // Whitespace-only input is not caught here, but Trim still turns it into an empty
            // string.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            else
            {
                return value.Trim();
            }
        }

        public static string ValueOrExtensionWithDelimiter(this string originalString, string extensionString)
        {
            if (string.IsNullOrWhiteSpace(extensionString))
            {
                // The extension is added only when it has visible characters, e.g. "Main" and "B"
                // give "Main - B".
                return originalString.Trim();
            }
            else
            {
                return originalString.Trim() + " - " + extensionString.Trim();
            }
        }

        public static string ToBase64String(this string input)
        {
            string encoded = string.Empty;
            if (!string.IsNullOrWhiteSpace(input))
            {
                // The text is encoded as UTF-8 bytes before Base64, so FromBase64String reverses
                // it exactly. Blank input gives an empty string, not an encoding.
                encoded = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(input));
            }
            return encoded;
        }

        public static string FromBase64String(this string input)
        {
            string decoded = string.Empty;
            if (!string.IsNullOrWhiteSpace(input))
            {
                // Input that is not valid Base64 makes Convert.FromBase64String throw a
                // FormatException.
                byte[] bytes = Convert.FromBase64String(input);
                decoded = System.Text.Encoding.UTF8.GetString(bytes);
            }
            return decoded;
        }

        public static string ToAlphaNumericOrSpaceOnly(this string input)
        {
            if (input == null)
            {
                return string.Empty;
            }
            // Only ASCII letters, digits and the space survive, so accented letters are removed.
            Regex regex = new Regex(@"[^a-zA-Z0-9 ]");
            return regex.Replace(input, string.Empty);
        }

        public static string ToAlphaNumericOnly(this string input)
        {
            if (input == null)
            {
                return string.Empty;
            }
            Regex regex = new Regex(@"[^a-zA-Z0-9]");
            return regex.Replace(input, string.Empty);
        }

        public static string ToAlphaNumericOrDashOnly(this string input)
        {
            if (input == null)
            {
                return string.Empty;
            }
            Regex regex = new Regex(@"[^a-zA-Z0-9-]");
            return regex.Replace(input, string.Empty);
        }

        public static string ToFriendlyCase(this string pascalString)
        {
            string result = string.Empty;
            if (!string.IsNullOrWhiteSpace(pascalString))
            {
                // The (?!^) lookahead stops a space being inserted before the first character.
                // "FirstName" gives "First Name", and each capital in a run is split, so "ID"
                // gives "I D".
                result = Regex.Replace(pascalString, "(?!^)([A-Z])", " $1");
            }
            return result;
        }

        /// <summary>
        /// Remove a pattern from a string and split on spaces
        /// </summary>
        public static string[] RemoveRegexPatternAndSplit(this string input, string pattern)
        {
            string[] words = new string[0];

            if (!string.IsNullOrWhiteSpace(input))
            {
                // Each match becomes a space so that removed text still separates words. Input
                // "a,b" with pattern "," gives ["a", "b"].
                input = Regex.Replace(input, pattern, " ");

                // Only the space character separates words, and empty entries from repeated spaces
                // are dropped.
                words = input.Split(" ", StringSplitOptions.RemoveEmptyEntries);
            }

            return words;
        }
    }
}
