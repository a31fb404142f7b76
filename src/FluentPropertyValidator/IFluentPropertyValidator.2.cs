using System;
using System.Linq.Expressions;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Validates one value for one property of T. The instanceForContext overloads supply the
    /// owning object to rules that need it.
    /// </summary>
    public interface IFluentPropertyValidator<T>
    {
        IRuleBuilder<T, TProperty> RuleFor<TProperty>(Expression<Func<T, TProperty>> expression);

        PropertyValidationResult ValidatePropertyValue<TProperty>(Expression<Func<T, TProperty>> expression, TProperty valueToValidate);
        PropertyValidationResult ValidatePropertyValue<TProperty>(Expression<Func<T, TProperty>> expression, TProperty valueToValidate, T instanceForContext);
        PropertyValidationResult ValidatePropertyValueAndThrow<TProperty>(Expression<Func<T, TProperty>> expression, TProperty valueToValidate);
        PropertyValidationResult ValidatePropertyValueAndThrow<TProperty>(Expression<Func<T, TProperty>> expression, TProperty valueToValidate, T instanceForContext);
    }
}
