/*
 * Wraps a FluentPropertyValidator and remembers, per property name, the failures from the latest
 * validation of that property, so values checked one at a time add up to the state of a whole
 * object. Each ValidatePropertyValue call forwards to the validator, then replaces or removes the
 * entry for that property and recomputes IsValid from whether any entry remains. The call's result
 * is also returned to the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// ObjectValidationResult
    /// </summary>
    public class ObjectValidationResult<T>
    {
        readonly FluentPropertyValidator<T> _validator;

        /// <summary>
        /// Keyed by the member name from the lambda. Only properties whose last validation failed
        /// have an entry.
        /// </summary>
        private Dictionary<string, IList<PropertyValidationFailure>> _validationErrors;
        public Dictionary<string, IList<PropertyValidationFailure>> ValidationErrors
        {
            get
            {
                return this._validationErrors;
            }
        }

        public bool IsValid { get; private set; }

        /// <summary>
        /// ObjectValidationResult
        /// </summary>
        /// <param name="validator"></param>
        public ObjectValidationResult (FluentPropertyValidator<T> validator)
        {
            _validator = validator;
            _validationErrors = new Dictionary<string, IList<PropertyValidationFailure>> ();
        }

        /// <summary>
        /// ValidatePropertyValue
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <param name="valueToValidate"></param>
        /// <param name="instanceForContext"></param>
        /// <returns></returns>
        public PropertyValidationResult ValidatePropertyValue<TProperty> (
            Expression<Func<T, TProperty>> expression,
            TProperty valueToValidate, T instanceForContext)
        {
            var validationResult = _validator.ValidatePropertyValue (expression, valueToValidate, instanceForContext);
            // The key is the same member name the validator matches rules by.
            AnalyzeValidationResult (expression.GetMember ().Name, validationResult);

            return validationResult;
        }

        /// <summary>
        /// ValidatePropertyValue
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <param name="valueToValidate"></param>
        /// <returns></returns>
        public PropertyValidationResult ValidatePropertyValue<TProperty> (
            Expression<Func<T, TProperty>> expression,
            TProperty valueToValidate)
        {
            var validationResult = _validator.ValidatePropertyValue (expression, valueToValidate);
            AnalyzeValidationResult (expression.GetMember ().Name, validationResult);

            return validationResult;
        }

        void AnalyzeValidationResult (string propertyName, PropertyValidationResult result)
        {
            if (result.IsValid)
            {
                ClearValidationError (propertyName);
            }
            else
            {
                AddValidationError (propertyName, result.Errors);
            }
        }

        void AddValidationError (string propertyName, IList<PropertyValidationFailure> errors)
        {
            if (_validationErrors.ContainsKey (propertyName) == false)
            {
                // The stored list is the result's own Errors list. A second failing call for the
                // same property replaces it rather than merging into it.
                _validationErrors.Add (propertyName, errors);
            }
            else
            {
                _validationErrors[propertyName] = errors;
            }

            IsValid = (_validationErrors.Count == 0);
        }

        /// <summary>
        /// ClearValidationError
        /// </summary>
        /// <param name="propertyName"></param>
        void ClearValidationError (string propertyName)
        {
            if (_validationErrors.ContainsKey (propertyName))
            {
                _validationErrors.Remove (propertyName);
            }

            // Example: if Name and Age both fail, there are two entries and IsValid is false. A
            // later valid Name leaves one entry, and a valid Age then empties the map and sets
            // IsValid true.
            IsValid = (_validationErrors.Count == 0);
        }
    }
}
