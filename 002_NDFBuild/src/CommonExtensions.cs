/*
 * Adds a string comparison that ignores case by upper-casing both sides with the fixed en-US
 * culture.
 */
using System;
using System.Globalization;
using Dorlevel.Framework.Utils.Extensions;

namespace NDF.Build
{
    public static class CommonExtensions
    {
        private static CultureInfo EnCulture = CultureInfo.GetCultureInfo("en-US");

        public static bool IsEqual(this string text1, string text2)
        {
            // Two nulls or the same reference count as equal. After that an unassigned side means
            // not equal, and "abc" matches "ABC".
            if (text1 == text2)
            {
                return true;
            }
            if (text1.NotAssigned())
            {
                return false;
            }
            if (text2.NotAssigned())
            {
                return false;
            }
            return text1.ToUpper(CommonExtensions.EnCulture) == text2.ToUpper(CommonExtensions.EnCulture);
        }
    }
}
