using System.Linq.Expressions;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// RuleBuilder
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    public class RuleBuilder<T, TProperty> : IRuleBuilder<T, TProperty>
    {
        /// <summary>
        /// The rule is the same instance stored in the validator's rule list, so validators added
        /// through this builder apply to every later validation.
        /// </summary>
        public IValidationRule<T, TProperty> Rule { get; }

        /// <summary>
        /// RuleBuilder
        /// </summary>
        /// <param name="rule"><see cref="PropertyRule{T,TProperty}"/></param>
        public RuleBuilder (IValidationRule<T, TProperty> rule)
        {
            Rule = rule;
        }

        /// <summary>
        /// Set validator
        /// </summary>
        /// <param name="validator"></param>
        /// <returns><see cref="IRuleBuilder{T,TProperty}"/></returns>
        public IRuleBuilder<T, TProperty> SetValidator (IPropertyValidator<T, TProperty> validator)
        {
            // RuleComponent calls the validator without a null check, so null is rejected here.
            if (validator == null)
                throw new System.ArgumentNullException (nameof (validator));

            Rule.AddValidator (validator);

            return this;
        }

        /// <summary>
        /// Add the RuleComponent to the rule
        /// </summary>
        /// <param name="component">The rule component to add to the rule</param>
        public void AddComponent (RuleComponent<T, TProperty> component)
        {
            // Adds a prepared component as is, such as a nullable-struct wrapper, instead of
            // wrapping a validator.
            Rule.AddComponent (component);
        }
    }
}
