namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Wraps a validator written for the non-nullable struct so it can run on a nullable property.
    /// A null value always passes here, so nulls are rejected only by a separate not-null rule.
    /// </summary>
    public class RuleComponentForNullableStruct<T, TProperty> : RuleComponent<T, TProperty?>
        where TProperty : struct
    {

        private IPropertyValidator<T, TProperty> _propertyValidator;

        public RuleComponentForNullableStruct(IPropertyValidator<T, TProperty> propertyValidator)
        : base(null)
        {
            _propertyValidator = propertyValidator;
        }

        public override ErrorCodes ErrorCode
        {
            get => _propertyValidator?.ErrorCode ?? ErrorCodes.UNSPECIFIED;
        }

        /// <summary>
        /// The null check comes first because the cast to TProperty would throw on a null value.
        /// </summary>
        internal override bool Validate(TProperty? value)
        {
            if (value == null)
            {
                return true; // Only validate non-null values
            }

            // From the where constraint we know TProperty is a struct so this is non-nullable
            return _propertyValidator.IsValid((TProperty)value);
        }


        /// <summary>
        /// Message precedence is the component's overridden message, then the wrapped validator's
        /// template, then a generic text naming the value and the property.
        /// </summary>
        internal override string GetErrorMessage(ValidationContext<T> context, TProperty? valueToValidate)
        {
            return _errorMessage            // The overridden message for this component
                    ?? _propertyValidator.GetDefaultMessageTemplate(ErrorCode)    // the message template provided by the component
                    ?? $"Validation of value {valueToValidate} for property {context.CurrentlyValidatedPropertyName} failed";
        }
    }

}
