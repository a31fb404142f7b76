namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Represents a single, optionally overridden element of a rule - or a "rule component". This is used for elements that are created with the 
    /// IRuleBuilder SetValidator() method. Typically, this has 1 component by default which represents the rule, but when there is an overwritten message or
    /// a validator after the overwritten message, there will be multiple components per Rule. Essentially, there's a component after the overwrite message and one between
    /// all other validators
    /// </summary>
    public interface IRuleComponent<T, TProperty>
    {
        /// <summary>
        /// Replaces the message of this component. Such a message takes precedence over the
        /// validator's default template.
        /// </summary>
        void SetErrorMessage(string errorMessage);
    }
}
