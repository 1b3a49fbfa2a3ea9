using System.Text;
using System.Web;
using System.Web.Mvc;
using Dorlevel.Framework.Web.CatalogRepository;

namespace Dorlevel.Framework.Web.Mvc
{
    public static class LookUpHtmlExtensions
    {
        /// <summary>
        /// The picker of the lookup registered under catalogKey: a hidden input named name that
        /// holds the chosen value, and a text input showing text whose autocomplete calls the
        /// definition's AutoCompleteController/AutoCompleteAction. The text input carries the
        /// address (data-lookup-url), the shown columns (data-lookup-columns), the id of the
        /// hidden input (data-lookup-value) and, when the choice depends on another field, that
        /// field's name (data-lookup-parent).
        /// </summary>
        public static MvcHtmlString NLookUp(this HtmlHelper html, string catalogKey, string name, object value = null, string text = null, string parentName = null)
        {
            LookUpDefinition definition = LookUp.Get(catalogKey);
            var url = new UrlHelper(html.ViewContext.RequestContext);

            // The controllers are written relative to the application root ("../Quataza/Lookup2").
            string controllerPath = definition.AutoCompleteController.Replace("../", "").TrimStart('/');
            string id = name.Replace('.', '_');

            var result = new StringBuilder();
            result.Append("<input type=\"hidden\"");
            AppendAttribute(result, "id", id);
            AppendAttribute(result, "name", name);
            AppendAttribute(result, "value", value != null ? value.ToString() : "");
            result.Append(" />");

            result.Append("<input type=\"text\" autocomplete=\"off\"");
            AppendAttribute(result, "id", id + "_Text");
            AppendAttribute(result, "value", text ?? "");
            AppendAttribute(result, "data-lookup", catalogKey);
            AppendAttribute(result, "data-lookup-url", url.Content("~/" + controllerPath + "/" + definition.AutoCompleteAction));
            AppendAttribute(result, "data-lookup-columns", definition.ReturnColumns);
            AppendAttribute(result, "data-lookup-value", id);
            if (!string.IsNullOrEmpty(parentName))
                AppendAttribute(result, "data-lookup-parent", parentName);
            result.Append(" />");

            return MvcHtmlString.Create(result.ToString());
        }

        private static void AppendAttribute(StringBuilder html, string attribute, string value)
        {
            html.Append(' ').Append(attribute).Append("=\"").Append(HttpUtility.HtmlAttributeEncode(value)).Append('"');
        }
    }
}
