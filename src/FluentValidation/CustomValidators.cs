using FluentValidation;
using FluentValidation.Results;
using GalriMex.Platform.Common;
using System;

namespace FluentValidation
{
    /// <summary>
    /// Custom validators.
    /// </summary>
    public static class CustomValidators
    {
        /// <summary>
        /// Make sure a DateTime only has the Date portion, with Time == 0 and DateTimeKind == Unspecified
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ruleBuilder"></param>
        /// <returns></returns>
        public static IRuleBuilderOptions<T, DateTime> MustBeValidDateOnly<T>(this IRuleBuilder<T, DateTime> ruleBuilder)
        {
            // Adds at most one failure per value. Its error code equals
            // FluentErrorCodes.CUSTOM_DATE_ONLY, so callers can test for it by that constant.
            return (IRuleBuilderOptions<T, DateTime>)ruleBuilder.Custom((dateTimeValueToValidate, context) =>
            {
                if (!DateFunctions.IsValidDateOnly(dateTimeValueToValidate))
                {
                    ValidationFailure failure = new(context.PropertyName, "Value must be a DateTime with DateTimeKind.Unspecified and zero time.");
                    failure.ErrorCode = "CustomValidator_MustBeValidDateOnly";

                    context.AddFailure(failure);
                }
            });
        }


        /// <summary>
        /// Make sure a DateTime only has the Date portion, with Time == 0 and DateTimeKind == Unspecified
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ruleBuilder"></param>
        /// <returns></returns>
        public static IRuleBuilderOptions<T, DateTime?> MustBeValidDateOnly<T>(this IRuleBuilder<T, DateTime?> ruleBuilder)
        {
            return (IRuleBuilderOptions<T, DateTime?>)ruleBuilder.Custom((dateTimeValueToValidate, context) =>
            {
                // How null is treated is left to IsValidNullableDateOnly. Otherwise this matches
                // the non-nullable overload, with the same message and code.
                if (!DateFunctions.IsValidNullableDateOnly(dateTimeValueToValidate))
                {
                    ValidationFailure failure = new(context.PropertyName, "Value must be a DateTime with DateTimeKind.Unspecified and zero time.");
                    failure.ErrorCode = "CustomValidator_MustBeValidDateOnly";

                    context.AddFailure(failure);
                }
            });
        }


        /// <summary>
        /// MustExistInEnum
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="ruleBuilder"></param>
        /// <returns></returns>
        public static IRuleBuilderOptions<T, string> MustExistInEnum<T, TEnum>(this IRuleBuilder<T, string> ruleBuilder)
            where TEnum : Enum
        {
            return (IRuleBuilderOptions<T, string>)ruleBuilder.Custom((stringToValidate, context) =>
            {
                // Null, empty and whitespace strings pass, so combine this with a not-empty rule
                // to require a value. IsEnumDefined with a string matches member names exactly and
                // case-sensitively, so a numeric string or a name in other casing fails.
                if (!string.IsNullOrWhiteSpace(stringToValidate) && !typeof(TEnum).IsEnumDefined(stringToValidate))
                {
                    ValidationFailure failure = new(context.PropertyName, "Value must be a valid enum in TEnum");
                    // Same text as FluentErrorCodes.IS_IN_ENUM, so these failures carry the same
                    // code as mapped IS_IN_ENUM failures.
                    failure.ErrorCode = "EnumValidator";

                    context.AddFailure(failure);
                }
            });
        }
    }
}
