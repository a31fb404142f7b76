/*
 * Binds one member of T to an ordered list of rule components. On validation it runs each
 * component whose condition holds against the given value and adds one failure to the shared
 * context for every component that rejects it.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// PropertyRule
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TProperty"></typeparam>
    public class PropertyRule<T, TProperty> : PropertyRuleBase<T, TProperty>
    {
        /// <summary>
        /// PropertyRule
        /// </summary>
        /// <param name="member"></param>
        /// <param name="typeToValidate"></param>
        public PropertyRule (MemberInfo member, Type typeToValidate)
            : base (member, typeToValidate)
        { }

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static PropertyRule<T, TProperty> Create (Expression<Func<T, TProperty>> expression)
        {
            return new PropertyRule<T, TProperty> (expression.GetMember (), typeof (TProperty));
        }

        /// <summary>
        /// Validate TProperty
        /// </summary>
        /// <param name="context"></param>
        /// <param name="valueToValidate"></param>
        public override void Validate (ValidationContext<T> context, TProperty valueToValidate)
        {
            context.InitializeForPropertyValidation (PropertyName);

            // Every component runs even after an earlier one fails, so one value can yield several
            // failures, in the order the validators were chained.
            foreach (RuleComponent<T, TProperty> component in _components)
            {
                context.InitializeForComponentValidation ();

                if (component.InvokeCondition (context))
                {
                    InvokePropertyValidator (context, component, valueToValidate);
                }
            }
        }

        void InvokePropertyValidator (
           ValidationContext<T> context,
           RuleComponent<T, TProperty> component, TProperty valueToValidate)
        {
            if (!component.Validate (valueToValidate))
            {
                // Property name and value are put into the formatter just before the message is
                // built, so a template's {PropertyName} and {ValidatedValue} reflect this failure
                // and not an earlier one.
                PrepareMessageFormatterForValidationError (context, valueToValidate);
                PropertyValidationFailure error = CreateValidationFailure (context, valueToValidate, component);

                context.Failures.Add (error);
            }
        }
    }
}
