/*
 * Validator that delegates the whole check to a caller-supplied delegate.
 */
namespace GalriMex.Platform.FluentPropertyValidator.Validators
{

    public class PredicateValidator<T, TProperty> : IPropertyValidator<T, TProperty>
    {
        private readonly Predicate _predicate;

        public ErrorCodes ErrorCode => ErrorCodes.PREDICATE;

        /// <summary>
        /// The delegate sees only the property value, including null, and not the instance being
        /// validated.
        /// </summary>
        public delegate bool Predicate(TProperty propertyValue);

        public PredicateValidator(Predicate predicate) => _predicate = predicate;

        public bool IsValid(TProperty value)
        {
            // The predicate's result is the outcome, so true means valid.
            if (!_predicate(value))
            {
                return false;
            }

            return true;
        }

        public string GetDefaultMessageTemplate(ErrorCodes errorCode) => "{PropertyName} failed custom predicate validation";
    }
}
