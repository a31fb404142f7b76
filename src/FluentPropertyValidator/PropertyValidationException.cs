using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Thrown when property validation fails
    /// </summary>
    public class PropertyValidationException : Exception
    {
        /// <summary>
        /// Validation errors
        /// </summary>
        public IEnumerable<PropertyValidationFailure> Errors { get; private set; }

        /// <summary>
        /// PropertyValidationException
        /// </summary>
        /// <param name="errors"></param>
        public PropertyValidationException (IEnumerable<PropertyValidationFailure> errors)
            : base (BuildErrorMessage (errors))
        {
            // Stored as passed. FailuresList enumerates this sequence again on every read.
            Errors = errors;
        }

        private static string BuildErrorMessage (IEnumerable<PropertyValidationFailure> errors)
        {
            // Each failure starts with a new line. Example: failures on Name and Age give
            // "Validation failed: ", then "\n -- Name: msg" and "\n -- Age: msg".
            var failureLines = errors.Select (x => $"{Environment.NewLine} -- {x.PropertyName}: {x.ErrorMessage}");
            return "Validation failed: " + string.Join (string.Empty, failureLines);
        }

        /// <summary>
        /// Exception stores a list of the failures. The list of failures together with their error codes and property names.
        /// This may be relevant if the exception shall be caught and processed for rethrow or feedback component.
        /// </summary>
        /// <returns>The list of failures and their details.</returns>
        public string FailuresList
        {
            get
            {
                // The header is the first element, so the join puts " - " before each failure but
                // not before the header.
                var result = new List<string> { "Validation failures in the exception:" };
                result.AddRange (
                    Errors.Select (x => $"property <{x.PropertyName}>: failure code <{x.ErrorCode}>")
                );

                // Example: one NOT_EMPTY failure on Name gives the header, a new line, then " -
                // property <Name>: failure code <NOT_EMPTY>".
                return string.Join (Environment.NewLine + " - ", result);
            }
        }

    }
}
