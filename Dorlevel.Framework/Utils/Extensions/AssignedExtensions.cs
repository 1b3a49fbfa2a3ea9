using System;
using System.Collections.Generic;

namespace Dorlevel.Framework.Utils.Extensions
{
    public static class AssignedExtensions
    {
        /// <summary>
        /// False for null, DBNull and the empty string; true for anything else.
        /// </summary>
        public static bool Assigned(this object value)
        {
            if (value == null || value is DBNull)
                return false;
            var text = value as string;
            return text == null || text.Length > 0;
        }

        public static bool NotAssigned(this object value)
        {
            return !value.Assigned();
        }

        /// <summary>
        /// False for the type's default value (0, '\0', false...).
        /// </summary>
        public static bool Assigned<T>(this T value) where T : struct
        {
            return !EqualityComparer<T>.Default.Equals(value, default(T));
        }

        public static bool NotAssigned<T>(this T value) where T : struct
        {
            return !value.Assigned();
        }

        /// <summary>
        /// False without a value or with the type's default value.
        /// </summary>
        public static bool Assigned<T>(this T? value) where T : struct
        {
            return value.HasValue && value.Value.Assigned();
        }

        public static bool NotAssigned<T>(this T? value) where T : struct
        {
            return !value.Assigned();
        }
    }
}
