using System.Collections.Concurrent;

namespace Dorlevel.Framework.Web.CatalogRepository
{
    /// <summary>
    /// The pickers of the application, registered at start and found by their catalog key.
    /// </summary>
    public static class LookUp
    {
        private static readonly ConcurrentDictionary<string, LookUpDefinition> definitions = new ConcurrentDictionary<string, LookUpDefinition>();

        /// <summary>
        /// Registers the definition under its CatalogKey; a second one under the same key replaces the first.
        /// </summary>
        public static void Register(LookUpDefinition definition)
        {
            definitions[definition.CatalogKey] = definition;
        }

        /// <summary>
        /// The definition registered under the key, or null.
        /// </summary>
        public static LookUpDefinition Get(string catalogKey)
        {
            LookUpDefinition definition;
            return definitions.TryGetValue(catalogKey, out definition) ? definition : null;
        }
    }
}
