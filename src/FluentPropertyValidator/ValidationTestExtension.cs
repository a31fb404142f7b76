using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Test assertions for property validation. Each helper validates one value and throws
    /// ValidationTestException on a mismatch instead of returning a flag.
    /// </summary>
    public static class ValidationTestExtension
    {
        /// <summary>
        /// Validates the value against the rules of the property selected by the expression, with
        /// no context instance. It returns the failures so WithErrorCode, WithErrorMessage or When
        /// can be chained.
        /// </summary>
        public static IEnumerable<PropertyValidationFailure> ShouldHaveValidationErrorFor<T, TValue>(
            this IFluentPropertyValidator<T> validator, System.Linq.Expressions.Expression<Func<T, TValue>> expression, TValue value)
            where T : class, new() =>
             new TestValidationResult<T>(validator.ValidatePropertyValue(expression, value)).ShouldHaveValidationErrorFor();

        /// <summary>
        /// The instanceForContext argument is passed through for rules that need the owning object.
        /// </summary>
        public static IEnumerable<PropertyValidationFailure> ShouldHaveValidationErrorFor<T, TValue>(
            this IFluentPropertyValidator<T> validator, System.Linq.Expressions.Expression<Func<T, TValue>> expression,
            TValue value, T instanceForContext)
            where T : class, new() =>
             new TestValidationResult<T>(validator.ValidatePropertyValue(expression, value, instanceForContext)).ShouldHaveValidationErrorFor();

        /// <summary>
        /// Passes only when validating the value yields no failures at all.
        /// </summary>
        public static void ShouldNotHaveValidationErrorFor<T, TValue>(
            this IFluentPropertyValidator<T> validator, System.Linq.Expressions.Expression<Func<T, TValue>> expression, TValue value)
            where T : class, new() =>
             new TestValidationResult<T>(validator.ValidatePropertyValue(expression, value))
                 .ShouldNotHaveValidationErrorFor();

        public static void ShouldNotHaveValidationErrorFor<T, TValue>(this IFluentPropertyValidator<T> validator, System.Linq.Expressions.Expression<Func<T, TValue>> expression, TValue value, T instanceForContext)
            where T : class, new() =>
             new TestValidationResult<T>(validator.ValidatePropertyValue(expression, value, instanceForContext))
                 .ShouldNotHaveValidationErrorFor();

        /// <summary>
        /// Asserts that the specified set of validation errors contains at least one item.
        /// Returns the entire set of validation failures to allow tests to write custom assertions about validation failures.
        /// </summary>
        /// <param name="errors">Set of validation failures</param>
        public static IEnumerable<PropertyValidationFailure> ShouldHaveValidationError(IEnumerable<PropertyValidationFailure> errors)
        {
            // The check enumerates the sequence, and a lazy sequence is enumerated again by
            // whoever uses the returned value.
            if (!errors.Any())
                throw new ValidationTestException("Expected a validation error but found none");

            return errors;
        }

        /// <summary>
        /// Asserts that the specified set of validation errors contains no validation errors.
        /// </summary>
        /// <param name="errors">Set of validation failures</param>
        public static void ShouldNotHaveValidationError(IEnumerable<PropertyValidationFailure> errors)
        {
            // The thrown exception carries the failures so a test can inspect what was returned.
            if (errors.Any())
                throw new ValidationTestException("Expected no validation errors but some were returned", errors);
        }

        /// <summary>
        /// Asserts that the specified set of validation errors contains a validation error with the specified error code.
        /// </summary>
        /// <param name="failures">set of validation failures</param>
        /// <param name="expectedErrorCode">expected error code</param>
        public static IEnumerable<PropertyValidationFailure> WithErrorCode(this IEnumerable<PropertyValidationFailure> failures, ErrorCodes expectedErrorCode) =>
            When(failures, failure => failure.ErrorCode == expectedErrorCode, $"Expected an error code of '{expectedErrorCode}'. Actual error code was '{{Code}}'");

        /// <summary>
        /// Asserts that the specified set of validation failures contains a failure with the specified error message.
        /// </summary>
        /// <param name="failures">Set of validation failures</param>
        /// <param name="expectedErrorMessage">Expected error message</param>
        public static IEnumerable<PropertyValidationFailure> WithErrorMessage(this IEnumerable<PropertyValidationFailure> failures, string expectedErrorMessage) =>
            When(failures, failure =>
                failure.ErrorMessage == expectedErrorMessage,
                $"Expected an error message of '{ expectedErrorMessage }'. Actual message was '{{Message}}'");

        /// <summary>
        /// Asserts that the specified set of then errors matches a predicate and returns the entire set of validation failures to allow tests to write custom assertions about validation failures.
        /// </summary>
        /// <param name="failures">Set of validation failures</param>
        /// <param name="failurePredicate">Failure expectation predicate</param>
        /// <param name="exceptionMessage">Text for the formed exception with the token {Message} to replace with the error message provided in the failure, and {Code} to replace with the error code from the failure</param>
        public static IEnumerable<PropertyValidationFailure> When(this IEnumerable<PropertyValidationFailure> failures, Func<PropertyValidationFailure, bool> failurePredicate, string exceptionMessage = null)
        {
            // Only one failure has to match. On a mismatch the message is built from the first
            // failure only, so with several failures the reported code or message may belong to a
            // different failure.
            if (!failures.Any(failurePredicate))
                throw new ValidationTestException(BuildErrorMessage(failures.FirstOrDefault(), exceptionMessage, "Expected validation result was not matched"));

            return failures;
        }

        /// <summary>
        /// Tokens are replaced only when both a template and a failure exist; an empty failure set
        /// gets the default message. For example, "Actual error code was '{Code}'" with a NOT_NULL
        /// failure becomes "Actual error code was 'NOT_NULL'".
        /// </summary>
        private static string BuildErrorMessage(PropertyValidationFailure failure, string exceptionMessage, string defaultMessage)
        {
            string result = defaultMessage;
            if (exceptionMessage != null && failure != null)
                result = exceptionMessage
                    .Replace("{Code}", failure.ErrorCode.ToString())
                    .Replace("{Message}", failure.ErrorMessage);

            return result;
        }
    }
}
