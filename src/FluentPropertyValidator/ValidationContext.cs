/*
 * Carries the state of one validation run: the collected failures, an optional instance of T, the
 * name of the property being checked, and a message formatter.
 */
using System.Collections.Generic;

namespace GalriMex.Platform.FluentPropertyValidator
{
    public class ValidationContext<T>
    {
        public List<PropertyValidationFailure> Failures { get; } = new List<PropertyValidationFailure>();

        public T InstanceForContext { get; set; }

        public string CurrentlyValidatedPropertyName { get; private set; }

        public bool ContextInstanceMissing { get; set; }

        public MessageFormatter MessageFormatter { get; } = new MessageFormatter();

        internal void InitializeForPropertyValidation(string propertyName)
        {
            this.CurrentlyValidatedPropertyName = propertyName;
        }

        /// <summary>
        /// Clears the formatter and the missing-instance flag so that nothing carries over from the
        /// previous component.
        /// </summary>
        internal void InitializeForComponentValidation()
        {
            this.MessageFormatter.Reset();
            this.ContextInstanceMissing = false;
        }
    }
}
