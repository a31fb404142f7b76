using System;
using System.Reflection;

namespace GalriMex.Platform.FluentPropertyValidator.Validators
{
    /// <summary>
    /// Null passes. The check fails whenever TProperty, or its nullable underlying type, is not an
    /// enum. Flags enums accept combinations of defined flags.
    /// </summary>
    public class EnumValidator<T, TProperty> : IPropertyValidator<T, TProperty>
    {
        public ErrorCodes ErrorCode => ErrorCodes.IS_IN_ENUM;

        private readonly Type _enumType = typeof(TProperty);

        public bool IsValid(TProperty value)
        {
            if (value == null)
            {
                return true; // Only validate non-null values
            }

            // Unwraps Nullable of an enum so that nullable enum properties are checked against the
            // enum itself.
            var type = Nullable.GetUnderlyingType(_enumType) ?? _enumType;
            if (!type.IsEnum)
            {
                return false;
            }

            var flagsAttribute = type.GetCustomAttribute<FlagsAttribute>();
            if (flagsAttribute != null)
            {
                return IsFlagsEnumDefined(type, value);
            }
            else
            {
                // For a non-flags enum only exact members pass, so a combined value such as 1|2
                // fails unless 3 is itself a member.
                return Enum.IsDefined(type, value);
            }
        }

        /// <summary>
        /// Determines whether the supplied value is a valid value of the provided flags enumeration type. Composite values will evaluate to true if
        /// all the flags that make up the value are defined in enumType.
        /// </summary>
        /// 
        /// <param name="enumType">The enumeration type to check against.</param><param name="value">The value to check whether or not it is a valid value in the enumeration.</param>
        /// <returns>True if the supplied value is one of the enumeration's values or if all the flags included in the supplied value are valid flags for the enumeration.</returns>
        private static bool IsFlagsEnumDefined(Type enumType, object value)
        {
            // The boxed value is unboxed to its exact underlying type, so each cast must match
            // that type. Every value is then widened to long for the bit test.
            var typeName = Enum.GetUnderlyingType(enumType).Name;

            switch (typeName)
            {
                case "Byte":
                    return EvaluateFlagEnumValues((byte)value, enumType);
                case "Int16":
                    return EvaluateFlagEnumValues((short)value, enumType);
                case "Int32":
                    return EvaluateFlagEnumValues((int)value, enumType);
                case "Int64":
                    return EvaluateFlagEnumValues((long)value, enumType);
                case "SByte":
                    // Sign extension keeps the bit pattern, so -1 becomes all bits set.
                    return EvaluateFlagEnumValues(Convert.ToInt64((sbyte)value), enumType);
                case "UInt16":
                    return EvaluateFlagEnumValues((ushort)value, enumType);
                case "UInt32":
                    return EvaluateFlagEnumValues((uint)value, enumType);
                case "UInt64":
                    // Values above long.MaxValue wrap to negative numbers, but the bit pattern is
                    // kept, so the AND test still holds.
                    return EvaluateFlagEnumValues((long)(ulong)value, enumType);
            }

            string message = "Unexpected typeName of '" + typeName + "' during flags enum evaluation.";
            throw new ArgumentOutOfRangeException("enumType", message);
        }

        /// <summary>
        /// Collects every defined value whose bits all lie inside the value, and succeeds once
        /// together they equal it. With A=1, B=2, C=4, the value 3 passes through A and B, while 8
        /// fails. The value 0 passes only if the enum defines 0.
        /// </summary>
        private static bool EvaluateFlagEnumValues(long value, Type enumType)
        {
            long covered = 0;
            foreach (var enumValue in Enum.GetValues(enumType))
            {
                // UInt64 members above long.MaxValue keep their bit pattern, as the value does.
                var enumLongValue = Convert.GetTypeCode(enumValue) == TypeCode.UInt64 ? (long)Convert.ToUInt64(enumValue) : Convert.ToInt64(enumValue);
                bool flagIsPartiallyDefined = (enumLongValue & value) == enumLongValue;
                if (flagIsPartiallyDefined == false)
                {
                    continue;
                }

                covered |= enumLongValue;
                //if we're accounted for all the passed in value's flags then we're valid!
                if (covered == value)
                {
                    return true;
                }
            }

            return false;
        }

        public string GetDefaultMessageTemplate(ErrorCodes errorCode) => $"{MessagePlaceholders.VALIDATED_VALUE} is not a valid value of type " + typeof(TProperty).Name;
    }
}
