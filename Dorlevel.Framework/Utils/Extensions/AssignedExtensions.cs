using System;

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
    }
}
