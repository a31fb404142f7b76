/*
 * Validator that caps the length of string and array values. Values of any other type always pass.
 */
namespace GalriMex.Platform.FluentPropertyValidator.Validators
{
    public class MaximumLengthValidator<T, TProperty> : IPropertyValidator<T, TProperty>
    {
        public ErrorCodes ErrorCode => ErrorCodes.MAXIMUM_LENGTH;

        public int MaxLength { get; set; }

        public MaximumLengthValidator(int maxLength) => this.MaxLength = maxLength;

        public bool IsValid(TProperty value)
        {
            switch (value)
            {
                // Null passes, so a missing value needs NotNull or NotEmpty to be rejected.
                case null:
                    return true; // Only validate non-null values
                case string stringValue:
                    // With MaxLength 3, "abc" passes and "abcd" fails.
                    return stringValue.Length <= this.MaxLength;
                case System.Array arrayValue:
                    return arrayValue.Length <= this.MaxLength;
                default:
                    return true;
            }
        }

        /// <summary>
        /// MaxLength is interpolated into the template now, while the property name placeholder
        /// stays.
        /// </summary>
        public string GetDefaultMessageTemplate(ErrorCodes errorCode) => $"{MessagePlaceholders.PROPERTY_NAME} length must be {MaxLength} or less";
    }
}
