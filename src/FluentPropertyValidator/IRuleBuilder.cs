namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Rule builder which allows for specifying validators for a given property
    /// associated with a validation rule, and current 'rule component'.
    /// </summary>
    public interface IRuleBuilder<T, TProperty>
    {
        /// <summary>
        /// The underlying rule associated with the rule builder.
        /// </summary>
        IValidationRule<T, TProperty> Rule { get; }

        /// <summary>
        /// A specified validator for the underlying rule and current rule component
        /// </summary>
        IRuleBuilder<T, TProperty> SetValidator(IPropertyValidator<T, TProperty> validator);
    }
}
