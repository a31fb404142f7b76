namespace GalriMex.Platform.FluentPropertyValidator.Validators
{
    /// <summary>
    /// Validator that's based on the property value being null
    /// </summary>
    public class NullValidator<T, TProperty> : IPropertyValidator<T, TProperty>
    {
        public ErrorCodes ErrorCode => ErrorCodes.NULL;

        /// <summary>
        /// Passes only for null, including a nullable struct without a value.
        /// </summary>
        public bool IsValid(TProperty value) => value is null;

        public string GetDefaultMessageTemplate(ErrorCodes errorCode) => "{PropertyName} must be null";
    }
}
