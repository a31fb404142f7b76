/*
 * Holds the rules declared through RuleFor and checks a single candidate value for one property of
 * T against them, without needing a whole object. RuleFor registers a rule and returns a builder
 * over that same rule, so validators and options chained on the builder change the registered
 * rule. Each validation call builds a fresh context, runs every matching rule into it and wraps
 * the collected failures in a result. The AndThrow variants turn a result with failures into a
 * PropertyValidationException.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace GalriMex.Platform.FluentPropertyValidator
{
    public class FluentPropertyValidator<T> : IFluentPropertyValidator<T>
    {
        /// <summary>
        /// Kept in registration order, which is the order in which matching rules run and their
        /// failures appear.
        /// </summary>
        List<IValidationRule<T>> Rules { get; } = new List<IValidationRule<T>> ();

        /// <summary>
        /// RuleFor
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <returns></returns>
        public IRuleBuilder<T, TProperty> RuleFor<TProperty> (Expression<Func<T, TProperty>> expression)
        {
            var rule = PropertyRule<T, TProperty>.Create (expression);
            Rules.Add (rule);

            return new RuleBuilder<T, TProperty> (rule);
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
            Expression<Func<T, TProperty>> expression, TProperty valueToValidate, T instanceForContext)
        {
            // The instance is what When conditions read. Without it, conditional components run
            // anyway and their messages get an added note.
            var context = new ValidationContext<T> ()
            {
                InstanceForContext = instanceForContext
            };

            return ValidatePropertyValueWithContext<TProperty> (expression, valueToValidate, context);
        }

        /// <summary>
        /// ValidatePropertyValue
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <param name="valueToValidate"></param>
        /// <returns></returns>
        public PropertyValidationResult ValidatePropertyValue<TProperty> (
            Expression<Func<T, TProperty>> expression, TProperty valueToValidate)
        {
            var context = new ValidationContext<T> ();

            return ValidatePropertyValueWithContext<TProperty> (expression, valueToValidate, context);
        }

        PropertyValidationResult ValidatePropertyValueWithContext<TProperty> (
            Expression<Func<T, TProperty>> expression, TProperty valueToValidate, ValidationContext<T> context)
        {
            var member = expression.GetMember ();
            foreach (var rule in Rules)
            {
                // Rules match by member name alone, so several rules declared for the same
                // property all run into one context and their failures add up. A property with no
                // rule gives an empty, valid result.
                if (rule.Member.Name == member.Name)
                {
                    // The value's type comes from the caller's expression, so a rule with the same
                    // name but built for another property type cannot take it and raises an
                    // exception.
                    if (rule is IValidationRule<T, TProperty> typedRule)
                    {
                        typedRule.Validate (context, valueToValidate);
                    }
                    else
                        throw new Exception ("FluentPropertyValidator internal inconsistency");
                }
            }

            return new PropertyValidationResult (context.Failures);
        }

        /// <summary>
        /// ValidatePropertyValueAndThrow
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <param name="valueToValidate"></param>
        /// <returns></returns>
        public PropertyValidationResult ValidatePropertyValueAndThrow<TProperty> (
            Expression<Func<T, TProperty>> expression, TProperty valueToValidate)
        {
            var result = ValidatePropertyValue (expression, valueToValidate);
            return HandleResultForThrow (result);
        }

        /// <summary>
        /// ValidatePropertyValueAndThrow
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <param name="valueToValidate"></param>
        /// <param name="instanceForContext"></param>
        /// <returns></returns>
        public PropertyValidationResult ValidatePropertyValueAndThrow<TProperty> (
            Expression<Func<T, TProperty>> expression, TProperty valueToValidate, T instanceForContext)
        {
            var result = ValidatePropertyValue (expression, valueToValidate, instanceForContext);
            return HandleResultForThrow (result);
        }

        PropertyValidationResult HandleResultForThrow (PropertyValidationResult result)
        {
            // Only an invalid result throws. The exception carries the same Errors list, and a
            // valid result comes back unchanged.
            if (!result.IsValid)
                throw new PropertyValidationException (result.Errors);
            return result;
        }
    }
}
