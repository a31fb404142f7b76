using GalriMex.Platform.FluentPropertyValidator.Validators;
using System;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// DefaultValidatorExtensions
    /// </summary>
    public static class DefaultValidatorExtensions
    {
        /// <summary>
        /// Limit the length of the string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <param name="maximumLength">The maximum length of the string</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> MaximumLength<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder, int maximumLength)
        {
            // Adds a separate component. Several length validators on one rule all run, and each
            // can fail on its own.
            return ruleBuilder.SetValidator
                (new MaximumLengthValidator<T, TProperty> (maximumLength));
        }


        /// <summary>
        /// Minimum Length of the string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <param name="minimumLength">The minimum length of the string</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> MinimumLength<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder, int minimumLength)
        {
            // WithMessage or When written right after this call act on this component as
            // DefaultValidatorOptions describes.
            return ruleBuilder.SetValidator
                (new MinimumLengthValidator<T, TProperty> (minimumLength));
        }


        /// <summary>
        /// NotEmpty
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> NotEmpty<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder)
        {
            // Adds a component whose code and default message come from the validator instance.
            return ruleBuilder.SetValidator (new NotEmptyValidator<T, TProperty> ());
        }

        /// <summary>
        /// Check if value is not null
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> NotNull<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder)
        {
            return ruleBuilder.SetValidator (new NotNullValidator<T, TProperty> ());
        }

        /// <summary>
        /// Check if value is null
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> Null<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder)
        {
            return ruleBuilder.SetValidator (new NullValidator<T, TProperty> ());
        }

        /// <summary>
        /// Check if value is greater than or equal to the supplied valueToCompare. Value to compare must implement IComparable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <param name="valueToCompare">The comparable value</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> GreaterThanOrEqualTo<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder, TProperty valueToCompare)
            where TProperty : IComparable<TProperty>, IComparable
        {

            // For non-nullable properties, the comparison value has the property's own type.
            return ruleBuilder.SetValidator
                (new GreaterThanOrEqualToValidator<T, TProperty> (valueToCompare));
        }

        /// <summary>
        /// Check if value with Nullable type is greater than or equal to the supplied valueToCompare. Value to compare must implement IComparable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <param name="valueToCompare">The comparable value</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty?> GreaterThanOrEqualTo<T, TProperty>
            (this IRuleBuilder<T, TProperty?> ruleBuilder, TProperty valueToCompare)
            where TProperty : struct, IComparable<TProperty>, IComparable
        {

            // Explicit type arguments select the static nullable overload below instead of the
            // builder's own SetValidator, which would need a validator for TProperty?. The
            // validator is written for the underlying struct, and RuleComponentForNullableStruct
            // decides how null is treated.
            return SetValidator<T, TProperty> (
                    ruleBuilder, new GreaterThanOrEqualToValidator<T, TProperty> (valueToCompare));
        }

        /// <summary>
        /// Check if value is less than or equal to the supplied valueToCompare. Value to compare must implement IComparable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <param name="valueToCompare">The comparable value</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> LessThanOrEqualTo<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder, TProperty valueToCompare)
            where TProperty : IComparable<TProperty>, IComparable
        {
            return ruleBuilder.SetValidator
                (new LessThanOrEqualToValidator<T, TProperty> (valueToCompare));
        }

        /// <summary>
        /// Check if value with Nullable type is LessThanOrEqual to the supplied valueToCompare. Value to compare must implement IComparable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <param name="valueToCompare">The comparable value</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty?> LessThanOrEqualTo<T, TProperty>
            (this IRuleBuilder<T, TProperty?> ruleBuilder, TProperty valueToCompare)
            where TProperty : struct, IComparable<TProperty>, IComparable
        {

            // Same routing as the nullable GreaterThanOrEqualTo overload. The limit is compared
            // with the underlying struct value.
            return SetValidator<T, TProperty> (
                    ruleBuilder, new LessThanOrEqualToValidator<T, TProperty> (valueToCompare));
        }

        /// <summary>
        /// Confirm the property's value is found in the enumeration.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder"></param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> IsInEnum<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder)
        {
            // TProperty has no enum constraint here. Which values count as members is left to
            // EnumValidator.
            return ruleBuilder.SetValidator
                (new EnumValidator<T, TProperty> ());
        }

        /// <summary>
        /// Must
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> Must<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder, Func<TProperty, bool> predicate)
        {
            // The predicate sees only the property value, not the entity. Use When for conditions
            // on other properties.
            return ruleBuilder.SetValidator
                (new PredicateValidator<T, TProperty> (property =>
                    predicate (property)));
        }

        /// <summary>
        /// Set a validator for a Nullable struct property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder"></param>
        /// <param name="validator"></param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty?> SetValidator<T, TProperty>
            (this IRuleBuilder<T, TProperty?> ruleBuilder, IPropertyValidator<T, TProperty> validator)
            where TProperty : struct
        {
            // Wraps the struct validator so it can sit in a rule typed for TProperty?.
            var component = new RuleComponentForNullableStruct<T, TProperty> (validator);
            // The cast requires the builder to be a RuleBuilder. Any other IRuleBuilder
            // implementation throws InvalidCastException here.
            var builder = (RuleBuilder<T, TProperty?>) ruleBuilder;
            builder.AddComponent (component);
            // Returns the same builder so calls can chain.
            return builder;
        }


    }
}
