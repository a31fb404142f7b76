/*
 * Validator that passes when a value compares greater than or equal to a fixed bound.
 */
using System;

namespace GalriMex.Platform.FluentPropertyValidator.Validators
{
    public class GreaterThanOrEqualToValidator<T, TProperty> : IPropertyValidator<T, TProperty> 
        where TProperty : IComparable<TProperty>, IComparable
    {
        public ErrorCodes ErrorCode => ErrorCodes.GREATER_THAN_OR_EQUAL;

        public TProperty ValueToCompareAgainst { get; set; }

        public GreaterThanOrEqualToValidator(TProperty valueToCompareAgainst) =>
        this.ValueToCompareAgainst = valueToCompareAgainst;

        /// <summary>
        /// Null passes. With a bound of 5, the value 5 passes and 4 fails.
        /// </summary>
        public bool IsValid(TProperty valueToValidate) =>
           valueToValidate is null || valueToValidate.CompareTo(this.ValueToCompareAgainst) >= 0;

        /// <summary>
        /// The bound is written into the text now, while {PropertyName} is left for the formatter
        /// to fill in.
        /// </summary>
        public string GetDefaultMessageTemplate(ErrorCodes errorCode) => "{PropertyName} must be greater than or equal to " + this.ValueToCompareAgainst;
    }
}
