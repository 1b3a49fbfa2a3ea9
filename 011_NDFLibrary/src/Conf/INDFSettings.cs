/*
 * Declares an NDF installation's settings: directories, database connection and schema, entity
 * assemblies, cache limits and an authorization switch, plus lookups by key for other values.
 */
namespace NDF.Library.Conf
{
    public interface INDFSettings
    {
        #region NDF Installation

        string NDFDirectory { get; set; }

        string NDFRoot { get; set; }

        string[] NDFResources { get; set; }

        string TempDir { get; set; }

        string LibDir { get; set; }

        #endregion

        #region Database

        string ApplicationProvider { get; set; }

        string ConnectionString { get; set; }

        int DbType { get; set; }

        bool TurkishConversion { get; set; }

        string NDFSchema { get; set; }

        string[] EntityAssemblies { get; set; }

        #endregion

        #region Cache

        int CacheCleanupThreshold { get; set; }

        int CacheLocation { get; set; }

        #endregion

        string PRType { get; set; }

        bool AuthorizationEnabled { get; set; }

        /// <summary>
        /// Lookups by key reach settings by name; ContainsKey lets a caller test a key before
        /// reading it with Get or Get&lt;T&gt;.
        /// </summary>
        object Get(string key);

        T Get<T>(string key);

        bool ContainsKey(string key);

        string GetAllSettings();
    }
}
