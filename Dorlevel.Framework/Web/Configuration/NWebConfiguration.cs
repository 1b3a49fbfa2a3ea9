using Dorlevel.Framework.Types;

namespace Dorlevel.Framework.Web.Configuration
{
    public static class NWebConfiguration
    {
        /// <summary>
        /// The web site's address without a trailing slash (appSetting "StaticDomainName"), used to
        /// build absolute links, e.g. in mails.
        /// </summary>
        public static string StaticDomainName
        {
            get { return NAppSettings.ReadSetting<string>("StaticDomainName", "").TrimEnd('/'); }
        }
    }
}
