namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Defines a basic class for validating a property
    /// </summary>
    public interface IPropertyValidator
    {
        /// <summary>
        /// A default error code for failures for the given validator
        /// </summary>
        ErrorCodes ErrorCode { get; }

        /// <summary>
        /// A default message format for errors for the validator. Should contain placeholders like {PropertyName} or {ValidatedValue} in
        /// the output, which will be filled in by a MessageFormatter when the error message is being generated. Validators can expose other Args to
        /// the formatter as additional arguments.
        /// </summary>
        /// <returns>An error template string optionally containing placeholders for {PropertyName} or {ValidatedValue}. Other placeholders can be used as well.</returns>
        string GetDefaultMessageTemplate(ErrorCodes errorCode);
    }

    /// <summary>
    /// Defines a basic class for validating a property
    /// </summary>
    public interface IPropertyValidator<T,TProperty> : IPropertyValidator
    {
        /// <summary>
        /// Checks whether or not a given value of a given type polymorphically conforms to the validation being performed.
        /// </summary>
        bool IsValid(TProperty value);
    }
}
