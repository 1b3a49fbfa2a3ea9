using System.Web.Routing;

namespace Dorlevel.Framework.Web
{
    /// <summary>
    /// A picker registered under CatalogKey: the action that answers its autocomplete, the
    /// lookup window, the entity it picks and the columns shown of it.
    /// </summary>
    public class LookUpDefinition
    {
        public string CatalogKey { get; set; }

        /// <summary>
        /// Controller path as the application's links write it, e.g. "../Quataza/Lookup2".
        /// </summary>
        public string AutoCompleteController { get; set; }

        public string AutoCompleteAction { get; set; }

        public bool Edit { get; set; }

        public string EntityName { get; set; }

        /// <summary>
        /// "Type,Assembly".
        /// </summary>
        public string FullEntityName { get; set; }

        public string LookUpController { get; set; }

        public string LookUpAction { get; set; }

        public string CustomEditController { get; set; }

        public string CustomEditAction { get; set; }

        public RouteValueDictionary CustomEditRouteDictionary { get; set; }

        /// <summary>
        /// The entity's columns shown by the picker, separated by semicolons; the first is the value.
        /// </summary>
        public string ReturnColumns { get; set; }

        public bool CodeIsInteger { get; set; }
    }
}
