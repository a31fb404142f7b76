namespace FluentValidation.TestHelper
{
    /// <summary>
    /// Contains a list of error codes from the fluent TestHelper.
    /// </summary>
    public class FluentErrorCodes
    {
        /// <summary>
        /// Not Empty
        /// </summary>
        public const string NOT_EMPTY = "NotEmptyValidator";

        /// <summary>
        /// Greater than
        /// </summary>
        public const string GREATER_THAN = "GreaterThanValidator";

        /// <summary>
        /// Greater than or equal
        /// </summary>
        public const string GREATER_THAN_OR_EQUAL = "GreaterThanOrEqualValidator";

        /// <summary>
        /// Less than or equal
        /// </summary>
        public const string LESS_THAN_OR_EQUAL = "LessThanOrEqualValidator";

        /// <summary>
        /// MAXIMUM_LENGTH
        /// </summary>
        public const string MAXIMUM_LENGTH = "MaximumLengthValidator";

        /// <summary>
        /// MINUMUM_LENGTH
        /// </summary>
        public const string MINUMUM_LENGTH = "MinimumLengthValidator";

        /// <summary>
        /// NOT_NULL
        /// </summary>
        public const string NOT_NULL = "NotNullValidator";

        /// <summary>
        /// NULL
        /// </summary>
        public const string NULL = "NullValidator";

        /// <summary>
        /// The property value is equal to another value.
        /// </summary>
        public const string EQUAL = "EqualValidator";

        /// <summary>
        /// The property value is part of an enum.
        /// </summary>
        public const string IS_IN_ENUM = "EnumValidator";

        /// <summary>
        /// The property value matches some custom constraints.
        /// </summary>
        public const string PREDICATE = "PredicateValidator";

        /// <summary>
        /// The property value is valid and the time portion is 0 and the DateTimeKind == Unspecified.
        /// </summary>
        public const string CUSTOM_DATE_ONLY = "CustomValidator_MustBeValidDateOnly";
    }
}
