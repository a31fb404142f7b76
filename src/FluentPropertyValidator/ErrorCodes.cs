namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// Commonly used error codes that can be stored in validation messages
    /// </summary>
    public enum ErrorCodes
    {
        /// <summary>
        /// Values are explicit, so appending new codes keeps the existing numbers stable in stored
        /// messages.
        /// </summary>
        UNSPECIFIED = 0,
        MAXIMUM_LENGTH = 1,
        NOT_EMPTY = 2,
        NOT_NULL = 3,
        NULL = 4,
        GREATER_THAN_OR_EQUAL = 5,
        LESS_THAN_OR_EQUAL = 6,
        IS_IN_ENUM = 7,
        PREDICATE = 8,
        MINIMUM_LENGTH = 9
    }
}
