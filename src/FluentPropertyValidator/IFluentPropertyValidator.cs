using GalriMex.Platform.FluentPropertyValidator.Validators;
using System;
using System.Linq.Expressions;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Interface for FluentPropertyValidator
    /// Validates one value for one property of T. The instanceForContext overloads supply the
    /// owning object to rules that need it.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IFluentPropertyValidator<T>
    {
        /// <summary>
        /// RuleFor
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <returns></returns>
        IRuleBuilder<T, TProperty> RuleFor<TProperty> (Expression<Func<T, TProperty>> expression);

        /// <summary>
        /// ValidatePropertyValue
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <param name="valueToValidate"></param>
        /// <param name="instanceForContext"></param>
        /// <returns></returns>
        PropertyValidationResult ValidatePropertyValue<TProperty> (
            Expression<Func<T, TProperty>> expression, TProperty valueToValidate, T instanceForContext);

        /// <summary>
        /// ValidatePropertyValue
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <param name="valueToValidate"></param>
        /// <returns></returns>
        PropertyValidationResult ValidatePropertyValue<TProperty> (
            Expression<Func<T, TProperty>> expression, TProperty valueToValidate);

        /// <summary>
        /// ValidatePropertyValueAndThrow
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <param name="valueToValidate"></param>
        /// <returns></returns>
        PropertyValidationResult ValidatePropertyValueAndThrow<TProperty> (
            Expression<Func<T, TProperty>> expression, TProperty valueToValidate);

        /// <summary>
        /// ValidatePropertyValueAndThrow
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <param name="valueToValidate"></param>
        /// <param name="instanceForContext"></param>
        /// <returns></returns>
        PropertyValidationResult ValidatePropertyValueAndThrow<TProperty> (
            Expression<Func<T, TProperty>> expression, TProperty valueToValidate, T instanceForContext);

    }
}
