using System.Collections.Generic;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Class for performing testing helper extension methods on PropertyValidator results
    /// </summary>
    public class TestValidationResult<T> : PropertyValidationResult
        where T : class
    {
        /// <summary>
        /// Keeps both the failures and the executed rule sets of the wrapped result, so the
        /// assertions run on exactly what validation produced.
        /// </summary>
        public TestValidationResult(PropertyValidationResult validationResult) : base(validationResult.Errors) =>
            this.RuleSetsExecuted = validationResult.RuleSetsExecuted;

        /// <summary>
        /// Returns the errors encountered during validation to allow test fixtures to chain additional assertions
        /// </summary>
        public IEnumerable<PropertyValidationFailure> ShouldHaveValidationErrorFor() =>
            ValidationTestExtension.ShouldHaveValidationError(this.Errors);

        /// <summary>
        /// Throws ValidationTestException, carrying the failures, when any exist.
        /// </summary>
        public void ShouldNotHaveValidationErrorFor() =>
            ValidationTestExtension.ShouldNotHaveValidationError(this.Errors);
    }
}
