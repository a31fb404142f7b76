using GalriMex.Platform.FluentPropertyValidator.Validators;

namespace GalriMex.Platform.FluentPropertyValidator
{

    /// <summary>
    /// Property validator base class
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    public abstract class PropertyValidator<T, TProperty> : IPropertyValidator<T, TProperty>
    {
        /// <summary>
        /// ErrorCode
        /// </summary>
        public ErrorCodes ErrorCode { get; protected set; }

        /// <summary>
        /// Validate
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public abstract bool IsValid (TProperty value);

        /// <summary>
        /// This function is used internally by the rule component
        /// </summary>
        /// <param name="errorCode">Default error code</param>
        /// <returns>Default error template</returns>
        string? IPropertyValidator.GetDefaultMessageTemplate (ErrorCodes errorCode)
        {
            // Routes the interface call to the overridable method. RuleComponent calls it only
            // when no custom message was set.
            return GetDefaultMessageTemplate (errorCode);
        }

        /// <summary>
        /// Get the default message error template.
        /// </summary>
        /// <param name="errorCode">Default error code</param>
        /// <returns>Default error template</returns>
        protected virtual string GetDefaultMessageTemplate (ErrorCodes errorCode)
        {
            // Override per error code. Because this base never returns null, RuleComponent's
            // generic fallback text is not reached for derived validators.
            return "No default error message has been specified";
        }
    }
}
