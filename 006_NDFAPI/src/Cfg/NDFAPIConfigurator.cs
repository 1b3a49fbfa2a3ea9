/*
 * Reads two appSettings entries once, in the static constructor, and serves them through internal
 * read-only properties. The values are cached for the life of the process, and a missing key
 * leaves its property null.
 */
namespace NDF.API.Cfg
{
    public sealed class NDFAPIConfigurator
    {
        private static string _ndfServer;
        private static string _contentViewer;

        static NDFAPIConfigurator()
        {
            // Runs once, before the first use of either property.
            LoadParameters();
        }
        #region Private Parameters
        private static void LoadParameters()
        {
            _ndfServer = System.Configuration.ConfigurationManager.AppSettings["ndfapi.server"];
            _contentViewer = System.Configuration.ConfigurationManager.AppSettings["ndfapi.content_viewer"];
        }
        #endregion

        #region Public Properties
        internal static string NDFServerUrl
        {
            get { return _ndfServer; }
        }

        internal static string ContentViewer
        {
            get { return _contentViewer; }
        }
        #endregion
    }
}
