using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// IValidationRule
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    public abstract class PropertyRuleBase<T, TProperty> : IValidationRule<T, TProperty>
    {
        /// <summary>
        /// Components are kept in the order they were added. Validation and ApplyCondition walk
        /// them in this order.
        /// </summary>
        protected readonly List<RuleComponent<T, TProperty>> _components = new List<RuleComponent<T, TProperty>> ();

        /// <summary>
        /// PropertyRuleBase
        /// </summary>
        public PropertyRuleBase (MemberInfo member, Type typeToValidate)
        {
            Member = member;
            TypeToValidate = typeToValidate;
            // Fills the {PropertyName} placeholder. It starts as the member name and can be
            // changed.
            PropertyName = member.Name;
        }

        /// <summary>
        /// The definition of the current component that is being specified
        /// </summary>
        IRuleComponent<T, TProperty> IValidationRule<T, TProperty>.CurrentComponent =>
            _components.LastOrDefault ();

        /// <summary>
        /// Member
        /// </summary>
        public MemberInfo Member { get; }

        /// <summary>
        /// TypeToValidate
        /// </summary>
        public Type TypeToValidate { get; }

        /// <summary>
        /// PropertyName
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// AddValidator
        /// </summary>
        public void AddValidator (IPropertyValidator<T, TProperty> validator)
        {
            // Each validator gets its own component, so WithMessage and When act on components as
            // they stand at the time of the call.
            var component = new RuleComponent<T, TProperty> (validator);
            _components.Add (component);
        }

        /// <summary>
        /// Create a validation failure.
        /// </summary>
        /// <param name="context">ValidationContext</param>
        /// <param name="valueToValidate">value to validate</param>
        /// <param name="component">the rule component that failed</param>
        /// <returns></returns>
        public PropertyValidationFailure CreateValidationFailure (
            ValidationContext<T> context, TProperty valueToValidate, RuleComponent<T, TProperty> component)
        {
            // RuleComponent.GetErrorMessage picks the template: the custom message first, then the
            // validator default, then a generic text.
            string messageTemplate = component.GetErrorMessage (context, valueToValidate);
            // Uses the PropertyName and ValidatedValue arguments set just before by
            // PrepareMessageFormatterForValidationError.
            string message = context.MessageFormatter.BuildMessage (messageTemplate);

            // InvokeCondition sets this flag when a conditional component ran without a context
            // instance. The note tells the caller that the condition was not evaluated.
            if (context.ContextInstanceMissing)
            {
                message += Environment.NewLine + "!! The Rule contains When. Was a context instance defined for the validation call ?";
            }

            // The failure keeps the raw value and the component's code, which is UNSPECIFIED when
            // there is no validator.
            return new PropertyValidationFailure (context.CurrentlyValidatedPropertyName, message, valueToValidate)
            {
                ErrorCode = component.ErrorCode
            };
        }

        /// <summary>
        /// Validation command.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="valueToValidate"></param>
        public abstract void Validate (ValidationContext<T> context, TProperty valueToValidate);

        /// <summary>
        /// AddComponent
        /// </summary>
        /// <param name="component"></param>
        public void AddComponent (RuleComponent<T, TProperty> component)
        {
            _components.Add (component);
        }

        /// <summary>
        /// Both arguments are overwritten on every failure, so each message uses the current
        /// property name and value.
        /// </summary>
        protected void PrepareMessageFormatterForValidationError (ValidationContext<T> context, TProperty value)
        {
            context.MessageFormatter.AppendPropertyName (this.PropertyName);
            context.MessageFormatter.AppendValidatedValue (value);
        }

        /// <summary>
        /// Define a rule condition.
        /// </summary>
        /// <param name="predicate">Condition</param>
        public void ApplyCondition (Func<ValidationContext<T>, bool> predicate)
        {
            // Affects only components already added. Validators added after this call carry no
            // condition from it. Any existing condition on a component is combined with this one
            // by AND.
            foreach (var component in this._components)
            {
                component.ApplyCondition (predicate);
            }
        }
    }
}
