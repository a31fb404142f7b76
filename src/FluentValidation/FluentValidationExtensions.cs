/*
 * Bridges the domain property rules into FluentValidation. A command property's FluentValidation
 * rule gets a custom step that validates its value with the entity validator's rules for a
 * matching entity property. Domain failures are converted one by one into FluentValidation
 * failures, and the domain error codes are mapped to the codes FluentValidation's own validators
 * use.
 */
using FluentValidation.Results;
using GalriMex.Platform.FluentPropertyValidator;
using System;
using System.Linq.Expressions;

namespace FluentValidation
{
    /// <summary>
    /// Fluent validation extensions.
    /// </summary>
    public static class FluentValidationExtensions
    {
        /// <summary>
        /// Validate a value against the rules the domain validator defines for an entity property.
        /// </summary>
        /// <typeparam name="TCommand"></typeparam>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TPropertyValue"></typeparam>
        /// <param name="ruleBuilder"></param>
        /// <param name="domainValidator"></param>
        /// <param name="entityPropertyExpression"></param>
        /// <returns></returns>
        public static IRuleBuilderOptionsConditions<TCommand, TPropertyValue> DomainConstraints<TCommand, TEntity, TPropertyValue>(
            this IRuleBuilder<TCommand, TPropertyValue> ruleBuilder, IFluentPropertyValidator<TEntity> domainValidator,
            Expression<Func<TEntity, TPropertyValue>> entityPropertyExpression)
        {
            // The custom step runs only when FluentValidation validates the command, so the domain
            // validator is consulted at that point, with the value typed as the entity property.
            return ruleBuilder.Custom(
                (valueToValidate, context) =>
                {
                    // No entity instance is passed, so domain components with When conditions run
                    // without their condition and their messages carry the missing-context note.
                    PropertyValidationResult validationResult = domainValidator.ValidatePropertyValue(entityPropertyExpression, valueToValidate);

                    foreach (var entityValidationError in validationResult.Errors)
                    {
                        ValidationFailure fluentValidationError = GenerateFluentValidationError(entityValidationError);
                        context.AddFailure(fluentValidationError);
                    }
                }
            );
        }



        /// <summary>
        /// Convert a PropertyValidationFailure to a FluentValidation ValidationFailure.
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static ValidationFailure GenerateFluentValidationError(PropertyValidationFailure error)
        {
            // The property name is taken from the domain failure rather than from
            // FluentValidation's context, and the message is copied as already formatted.
            return new ValidationFailure(error.PropertyName, error.ErrorMessage)
            {
                ErrorCode = ConvertToFluentValidationError(error.ErrorCode)
            };
        }


        /// <summary>
        /// FluentPropertyValidator.ErrorCodes => FluentValidation.ErrorCodes.
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static string ConvertToFluentValidationError(ErrorCodes errorCode)
        {
            // Each known domain code maps to the code string of the matching built-in
            // FluentValidation validator. UNSPECIFIED maps to an empty string, and any other value
            // to a text naming it, so a new domain code needs an arm here.
            return errorCode switch
            {
                ErrorCodes.GREATER_THAN_OR_EQUAL => FluentValidation.TestHelper.FluentErrorCodes.GREATER_THAN_OR_EQUAL,
                ErrorCodes.LESS_THAN_OR_EQUAL => FluentValidation.TestHelper.FluentErrorCodes.LESS_THAN_OR_EQUAL,
                ErrorCodes.MAXIMUM_LENGTH => FluentValidation.TestHelper.FluentErrorCodes.MAXIMUM_LENGTH,
                ErrorCodes.MINIMUM_LENGTH => FluentValidation.TestHelper.FluentErrorCodes.MINUMUM_LENGTH,
                ErrorCodes.NOT_EMPTY => FluentValidation.TestHelper.FluentErrorCodes.NOT_EMPTY,
                ErrorCodes.NOT_NULL => FluentValidation.TestHelper.FluentErrorCodes.NOT_NULL,
                ErrorCodes.NULL => FluentValidation.TestHelper.FluentErrorCodes.NULL,
                ErrorCodes.IS_IN_ENUM => FluentValidation.TestHelper.FluentErrorCodes.IS_IN_ENUM,
                ErrorCodes.PREDICATE => FluentValidation.TestHelper.FluentErrorCodes.PREDICATE,
                ErrorCodes.UNSPECIFIED => string.Empty,
                _ => $"Translation for validation error code {errorCode} not defined"
            };
        }
    }
}
