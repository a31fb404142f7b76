using System.Collections.Generic;
using System.Linq;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// PropertyValidationResult returns the list of failures
    /// </summary>
    public class PropertyValidationResult
    {
        /// <summary>
        /// PropertyValidationResult
        /// </summary>
        /// <param name="failures"></param>
        public PropertyValidationResult (IEnumerable<PropertyValidationFailure> failures)
        {
            // Null entries are dropped and the sequence is copied once, so later changes to the
            // source do not show here.
            _errors = failures.Where (failure => failure != null).ToList ();
        }

        private readonly List<PropertyValidationFailure> _errors;

        /// <summary>
        /// IsValid
        /// </summary>
        public virtual bool IsValid
        {
            // An empty failure list counts as valid.
            get { return Errors.Count == 0; }
        }

        /// <summary>
        /// The list of validation errors
        /// </summary>
        public List<PropertyValidationFailure> Errors
        {
            get { return _errors; }
        }

        /// <summary>
        /// All rulesets executed
        /// </summary>
        public string[] RuleSetsExecuted { get; internal set; }
    }
}
