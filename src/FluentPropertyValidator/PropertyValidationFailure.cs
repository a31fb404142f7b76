namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Validation failure class
    /// </summary>
    public class PropertyValidationFailure
    {
        /// <summary>
        /// Not callable from outside; instances are always created with a property name and
        /// message.
        /// </summary>
        private PropertyValidationFailure ()
        {
        }

        /// <summary>
        /// AttemptedValue is null with this overload.
        /// </summary>
        public PropertyValidationFailure (string propertyName, string errorMessage) : this (
            propertyName, errorMessage, null)
        {
        }

        public PropertyValidationFailure (string propertyName, string errorMessage, object attemptedValue)
        {
            this.PropertyName = propertyName;
            this.ErrorMessage = errorMessage;
            this.AttemptedValue = attemptedValue;
        }

        /// <summary>
        /// The name of the property that this validator operates on
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// The message template error
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// The value which failed validation
        /// </summary>
        public object AttemptedValue { get; set; }

        /// <summary>
        /// ErrorCode
        /// </summary>
        public ErrorCodes ErrorCode { get; set; }

        /// <summary>
        /// ErrorMessage
        /// </summary>
        public override string ToString ()
        {
            // Returns only the message, without the property name or code.
            return ErrorMessage;
        }
    }
}
