using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using Dorlevel.Framework.Utils.NToolkit;

namespace Dorlevel.Framework.Utils.Extensions
{
    public static class CommonExtension
    {
        /// <summary>
        /// The value (a number, an enum member, a numeric text) as int; 0 where it is not assigned.
        /// </summary>
        public static int ToInt(this object value)
        {
            return value.Assigned() ? Convert.ToInt32(value) : 0;
        }

        /// <summary>
        /// The value (a number, an enum member, a numeric text) as byte; 0 where it is not assigned.
        /// </summary>
        public static byte ToByte(this object value)
        {
            return value.Assigned() ? Convert.ToByte(value) : (byte)0;
        }

        /// <summary>
        /// The value (a number or a numeric text in the current culture) as double; 0 where it is
        /// not assigned.
        /// </summary>
        public static double ToDouble(this object value)
        {
            return value.Assigned() ? Convert.ToDouble(value) : 0;
        }

        /// <summary>
        /// The value (a date or a date text in the current culture) as DateTime; DateTime.MinValue
        /// where it is not assigned.
        /// </summary>
        public static DateTime ToDateTime(this object value)
        {
            return value.Assigned() ? Convert.ToDateTime(value) : DateTime.MinValue;
        }

        /// <summary>
        /// The date without its time of day.
        /// </summary>
        public static DateTime OnlyDate(this DateTime value)
        {
            return value.Date;
        }

        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// True where one of the items equals the value.
        /// </summary>
        public static bool isInList(this object value, params object[] items)
        {
            return items.Any(item => Equals(value, item));
        }

        public static T XmlDeserialize<T>(this string xml)
        {
            return Serializer.XmlDeserialize<T>(xml);
        }

        /// <summary>
        /// A table with a row for each item. Rows of a query's result (object arrays) give the
        /// columns Column1, Column2...; other items give a column for each public readable
        /// property of their type (nullable types as their underlying type).
        /// </summary>
        public static DataTable ToDataTable2(this IList items)
        {
            var table = new DataTable();
            if (items.Count > 0 && items[0] is object[])
            {
                foreach (object[] values in items)
                {
                    while (table.Columns.Count < values.Length)
                        table.Columns.Add();
                    table.Rows.Add(values.Select(value => value ?? DBNull.Value).ToArray());
                }
                return table;
            }
            var itemType = items.GetType().IsGenericType
                ? items.GetType().GetGenericArguments()[0]
                : items.Count > 0 ? items[0].GetType() : typeof(object);
            var properties = itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(property => property.CanRead && property.GetIndexParameters().Length == 0)
                .ToArray();
            foreach (var property in properties)
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            foreach (var item in items)
            {
                var row = table.NewRow();
                foreach (var property in properties)
                    row[property.Name] = property.GetValue(item, null) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
