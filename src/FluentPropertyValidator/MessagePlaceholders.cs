namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Contains definitions of the string constants used to identify placeholders in validation messages.
    /// </summary>
    public static class MessagePlaceholders
    {
        /// <summary>
        /// Must stay identical to the literal "{PropertyName}" that several validators write
        /// directly into their templates.
        /// </summary>
        public const string PROPERTY_NAME = "{PropertyName}";

        public const string VALIDATED_VALUE = "{ValidatedValue}";
    }
}
