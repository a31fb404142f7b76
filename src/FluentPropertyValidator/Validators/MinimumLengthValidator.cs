/*
 * Validator that sets a minimum length for string and array values. Values of any other type
 * always pass.
 */
namespace GalriMex.Platform.FluentPropertyValidator.Validators
{
    public class MinimumLengthValidator<T, TProperty> : IPropertyValidator<T, TProperty>
    {
        public ErrorCodes ErrorCode => ErrorCodes.MINIMUM_LENGTH;

        public int MinLength { get; set; }

        public MinimumLengthValidator(int minLength) => this.MinLength = minLength;

        public bool IsValid(TProperty value)
        {
            switch (value)
            {
                // Null passes even when MinLength is above zero.
                case null:
                    return true; // Only validate non-null values
                case string stringValue:
                    // With MinLength 1 an empty string fails, because its length is 0.
                    return stringValue.Length >= this.MinLength;
                case System.Array arrayValue:
                    return arrayValue.Length >= this.MinLength;
                default:
                    return true;
            }
        }

        public string GetDefaultMessageTemplate(ErrorCodes errorCode) => $"{MessagePlaceholders.PROPERTY_NAME} length must be at least {MinLength}";
    }
}
