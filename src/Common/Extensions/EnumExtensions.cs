/*
 * Formats an enum as its underlying integer, so a member equal to 3 gives "3".
 */
using System;

namespace GalriMex.Platform.Common.Extensions
{
    public static class EnumExtensions
    {
        public static string ValueAsString(this System.Enum enVal)
        {
            return enVal.ToString("D");
        }
    }
}
