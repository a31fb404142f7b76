using System;
using System.Reflection;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Defines a validation rule for an individual property.
    /// </summary>
    public interface IValidationRule
    {
        string PropertyName { get; set; }

        /// <summary>
        /// Member that the rule applies to.
        /// </summary>
        MemberInfo Member { get; }
    }

    /// <summary>
    /// A validation rule for a member of T.
    /// </summary>
    public interface IValidationRule<T> : IValidationRule
    {
    }

    /// <summary>
    /// Defines a validation rule for an individual property.
    /// </summary>
    public interface IValidationRule<T, TProperty> : IValidationRule<T>, IValidationRule
    {
        /// <summary>
        /// Validators are added to the rule's current component.
        /// </summary>
        void AddValidator(IPropertyValidator<T, TProperty> validator);
        void Validate(ValidationContext<T> context, TProperty valueToValidate);

        void AddComponent(RuleComponent<T, TProperty> component);

        IRuleComponent<T, TProperty> CurrentComponent { get; }

        /// <summary>
        /// The predicate receives the whole validation context, including InstanceForContext.
        /// </summary>
        void ApplyCondition(Func<ValidationContext<T>, bool> predicate);
    }
}
