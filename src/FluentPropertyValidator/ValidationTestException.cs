/*
 * Exception thrown by the validation test assertions. Errors is null when only a message is given.
 */
using System;
using System.Collections.Generic;

namespace GalriMex.Platform.FluentPropertyValidator
{
    public class ValidationTestException : Exception
    {
        public IEnumerable<PropertyValidationFailure> Errors { get; }

        public ValidationTestException(string message) : base(message) { }

        public ValidationTestException(string message, IEnumerable<PropertyValidationFailure> errors) : this(message) =>
            this.Errors = errors;
    }
}
