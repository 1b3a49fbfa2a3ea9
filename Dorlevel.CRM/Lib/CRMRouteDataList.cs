using System.Collections.Generic;
using System.Linq;

namespace Dorlevel.CRM.Lib
{
    /// <summary>
    /// A list passed in one route or query value, its items separated by commas.
    /// </summary>
    public static class CRMRouteDataList<T> where T : struct
    {
        /// <summary>
        /// The enum members that the items name (by name or number); none for a missing value.
        /// </summary>
        public static List<T> ParseEnum(string list)
        {
            if (string.IsNullOrEmpty(list))
                return new List<T>();
            return list.Split(',')
                .Where(item => item.Trim().Length > 0)
                .Select(item => (T)System.Enum.Parse(typeof(T), item.Trim(), true))
                .ToList();
        }
    }
}
