/*
 * Validator that fails only on null. Non-nullable value types can never be null, so they always
 * pass.
 */
namespace GalriMex.Platform.FluentPropertyValidator.Validators
{

    public class NotNullValidator<T, TProperty> : IPropertyValidator<T, TProperty>
    {
        public ErrorCodes ErrorCode => ErrorCodes.NOT_NULL;

        public bool IsValid(TProperty value) => value is not null;

        public string GetDefaultMessageTemplate(ErrorCodes errorCode) => "{PropertyName} must not be null";
    }
}
