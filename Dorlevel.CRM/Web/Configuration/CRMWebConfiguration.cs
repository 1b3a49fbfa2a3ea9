using System.IO;
using System.Web.Hosting;
using Dorlevel.Framework.Types;

namespace Dorlevel.CRM.Web.Configuration
{
    public static class CRMWebConfiguration
    {
        /// <summary>
        /// The id of the currency a user works in after signing in (appSetting "DefaultCurrencyId").
        /// </summary>
        public static string DefaultCurrencyId
        {
            get { return NAppSettings.ReadSetting<string>("DefaultCurrencyId", null); }
        }

        /// <summary>
        /// The folder that uploaded files are kept in (appSetting "UploadedObjectsPath", a folder
        /// or a virtual path "~/..."), ending with a separator so that a file name can follow.
        /// </summary>
        public static string UploadedObjectsPath
        {
            get
            {
                string path = NAppSettings.ReadSetting<string>("UploadedObjectsPath", "~/App_Data/Uploads");
                if (path.StartsWith("~"))
                    path = HostingEnvironment.MapPath(path);
                return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
            }
        }
    }
}
