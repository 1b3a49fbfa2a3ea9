using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace Dorlevel.Framework.Web.Mvc
{
    public static class CRMExtensions
    {
        /// <summary>
        /// A select list of the items' dataValueField/dataTextField properties. With includeNull
        /// it starts with an empty item (text nullText) so that nothing need be chosen.
        /// </summary>
        public static SelectList ToNullableSelectList<T>(this IEnumerable<T> items, string dataValueField, string dataTextField, object selectedValue = null, string nullText = null, bool includeNull = true)
        {
            var listItems = items.Select(item => new SelectListItem
            {
                Value = ReadProperty(item, dataValueField),
                Text = ReadProperty(item, dataTextField)
            }).ToList();

            if (includeNull)
                listItems.Insert(0, new SelectListItem { Value = "", Text = nullText ?? "" });

            return new SelectList(listItems, "Value", "Text", selectedValue != null ? selectedValue.ToString() : null);
        }

        /// <summary>
        /// A select list of the items' dataValueField/dataTextField properties.
        /// </summary>
        public static SelectList ToSelectList<T>(this IEnumerable<T> items, string dataValueField, string dataTextField)
        {
            return new SelectList(items, dataValueField, dataTextField);
        }

        /// <summary>
        /// The address of a file of the web application given by its virtual path ("~/Content/...").
        /// </summary>
        public static string NContent(this UrlHelper url, string contentPath)
        {
            return url.Content(contentPath);
        }

        private static string ReadProperty(object item, string propertyName)
        {
            object value = item.GetType().GetProperty(propertyName).GetValue(item, null);
            return value != null ? value.ToString() : null;
        }
    }
}
