using System;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Configure a rule component: condition, override message.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    public class RuleComponent<T, TProperty> : IRuleComponent<T, TProperty>
    {
        public RuleComponent (IPropertyValidator<T, TProperty> propertyValidator)
        {
            _propertyValidator = propertyValidator;
        }

        public virtual ErrorCodes ErrorCode
        {
            get
            {
                // UNSPECIFIED when there is no validator.
                return _propertyValidator?.ErrorCode ?? ErrorCodes.UNSPECIFIED;
            }
        }

        readonly IPropertyValidator<T, TProperty> _propertyValidator;
        protected string? _errorMessage;
        private Func<ValidationContext<T>, bool>? _condition = null;

        internal virtual bool Validate (TProperty valueToValidate)
        {
            return this._propertyValidator.IsValid (valueToValidate);
        }

        internal virtual string? GetErrorMessage (ValidationContext<T> context, TProperty valueToValidate)
        {

            // A message from WithMessage wins, then the validator's default template, then a
            // generic text naming the value and property.
            return _errorMessage ??
                    this._propertyValidator.GetDefaultMessageTemplate (ErrorCode) ??
                    $"Validation of value {valueToValidate} for property {context.CurrentlyValidatedPropertyName} failed";
        }

        public void SetErrorMessage (string errorMessage)
        {
            // Replaces any earlier message. The text may contain {PropertyName}, {ValidatedValue}
            // or other formatter keys.
            _errorMessage = errorMessage;
        }

        /// <summary>
        /// Apply or set a condition to the rule if it exists, you can add more than one condition at a time and they will
        /// be "anded" together.
        /// </summary>
        /// <param name="condition"></param>
        public void ApplyCondition (Func<ValidationContext<T>, bool> condition)
        {
            if (_condition == null)
            {
                _condition = condition;
                return;
            }
            var original = _condition; //original condition (may be others)
            // The newer condition is evaluated first. && stops at the first false, so the older
            // condition is then not evaluated.
            _condition = ctx => condition (ctx) && original (ctx); //pass in the context
        }

        /// <summary>
        /// InvokeCondition
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool InvokeCondition (ValidationContext<T> context)
        {
            bool retValue = true;
            if (_condition != null)
            {
                // Without an instance the condition cannot read other properties. The component
                // then runs unconditionally, and the missing instance is flagged for the failure
                // message.
                if (context.InstanceForContext == null)
                {
                    retValue = true; //condition doesn't apply
                    context.ContextInstanceMissing = true;
                }
                else
                {
                    retValue = _condition (context);
                }
            }
            return retValue;
        }
    }
}
