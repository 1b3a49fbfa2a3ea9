using System.IO;
using System.Web.Hosting;
using Dorlevel.Framework.Types;

namespace Dorlevel.CRM.Web.Configuration
{
    /// <summary>
    /// The CRM web application's appSettings.
    /// </summary>
    public static class CRMWebConfiguration
    {
        /// <summary>
        /// crm.default_currency_id: the id of the currency that prices are shown in after sign-in.
        /// </summary>
        public static string DefaultCurrencyId
        {
            get { return NAppSettings.ReadSetting("crm.default_currency_id", "1"); }
        }

        /// <summary>
        /// crm.uploaded_objects_path: the folder uploaded files are kept in (an application-relative
        /// "~/..." path is mapped), ending with a separator so that a file name can be appended.
        /// </summary>
        public static string UploadedObjectsPath
        {
            get
            {
                var path = NAppSettings.ReadSetting("crm.uploaded_objects_path", "~/Files/Uploaded");
                if (path.StartsWith("~"))
                    path = HostingEnvironment.MapPath(path);
                return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
            }
        }
    }
}
