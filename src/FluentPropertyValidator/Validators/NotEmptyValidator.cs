using System.Collections;
using System.Linq;

namespace GalriMex.Platform.FluentPropertyValidator.Validators
{

    /// <summary>
    /// Fails on null, on blank or whitespace-only strings, on empty collections or sequences, and
    /// on the default value of TProperty, such as 0, false or Guid.Empty.
    /// </summary>
    public class NotEmptyValidator<T, TProperty> : IPropertyValidator<T, TProperty>
    {
        public ErrorCodes ErrorCode => ErrorCodes.NOT_EMPTY;

        public bool IsValid(TProperty value)
        {
            switch (value)
            {
                case null:
                    return false;
                case string stringValue:
                    if (string.IsNullOrWhiteSpace(stringValue))
                    {
                        return false;
                    }

                    break;
                case ICollection collection:
                    if (collection.Count == 0)
                    {
                        return false; // While the IEnum check below would cover this a collection gives a shortcut to that check.
                    }

                    if (value is System.Array arrayValue && arrayValue.Length == 0)
                    {
                        return false; // As above, but for the more primitive array case
                    }
                    break;
                case IEnumerable enumerable:
                    // Any() reads at most one element, but it still starts enumerating a lazy
                    // sequence.
                    if (!enumerable.Cast<object>().Any())
                    {
                        return false; // We are not valid if we are empty
                    }

                    break;
            }

            // The default value of the type is also considered empty
            return !Equals(value, default(TProperty));
        }
        
        /// <summary>
        /// The word "blank" is used only for string properties.
        /// </summary>
        public string GetDefaultMessageTemplate(ErrorCodes errorCode)
        {
            var isTypeString = typeof(TProperty) == typeof(string);
            var emptyType = isTypeString ? "blank" : "empty";
            return "{PropertyName} must not be " + emptyType;
        }
    }
}
