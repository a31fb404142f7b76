/*
 * Validator that passes when a value compares less than or equal to a fixed bound.
 */
using System;

namespace GalriMex.Platform.FluentPropertyValidator.Validators
{
    public class LessThanOrEqualToValidator<T, TProperty> : IPropertyValidator<T, TProperty> 
        where TProperty : IComparable<TProperty>, IComparable
    {
        public ErrorCodes ErrorCode => ErrorCodes.LESS_THAN_OR_EQUAL;

        public TProperty ValueToCompareAgainst { get; set; }

        public LessThanOrEqualToValidator(TProperty valueToCompareAgainst) =>
        this.ValueToCompareAgainst = valueToCompareAgainst;

        /// <summary>
        /// Null passes. With a bound of 10, the value 10 passes and 11 fails.
        /// </summary>
        public bool IsValid(TProperty valueToValidate) =>
           valueToValidate is null || valueToValidate.CompareTo(this.ValueToCompareAgainst) <= 0;

        /// <summary>
        /// The bound is concatenated into the text now, while {PropertyName} stays a placeholder.
        /// </summary>
        public string GetDefaultMessageTemplate(ErrorCodes errorCode) => "{PropertyName} must be less than or equal to " + this.ValueToCompareAgainst;
    }
}
