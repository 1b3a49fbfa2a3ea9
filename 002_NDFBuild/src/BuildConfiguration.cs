/*
 * Defines the shared build vocabulary: enums for build configuration, platform, status, message
 * kind and project kind, and name constants for the NDF and web files and folders that the web
 * builder treats specially.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.Build.Framework;

namespace NDF.Build
{
    /// <summary>
    /// The web builder's default settings use Release together with AnyCPU.
    /// </summary>
    public enum BuildConfiguration
    {
        Debug,
        Release
    }
}

namespace NDF.Build
{
    public enum BuildPlatform
    {
        x86,
        x64,
        AnyCPU
    }
}

namespace NDF.Build
{
    public enum BuildStatus
    {
        Success,
        Error
    }
}
namespace NDF.Build
{
   public enum NDFBuildMessageType
    {
        Message,
        Error,
        Warning
    }
}

namespace NDF.Build
{
    public enum NDFProjectType
    {
        None,
        Windows,
        ERP,
        CRM,
        HR,
        Entity,
        B2B
    }
}

namespace NDF.Build
{
    /// <summary>
    /// In NDF, APP_FILE is the serialized project written into the project directory and embedded,
    /// MENU_FILE is embedded only when present, and LIB_FOLDER is exempt from the Projects folder
    /// check.
    /// </summary>
    public static class NFiles
    {
        public static class NDF
        {
            public const string MENU_FILE = "__ndfmenu.xml";
            public const string APP_FILE = "__application.ndf";
            public const string LIB_FOLDER = "_Lib";
            public const string NDF_LOOKUP_FILE = "__lookups.zip"; 
            public const string NDF_ACCESS_RIGHTS = "__accessrights.zip";
            public const string NDF_ACCESS_RIGHTS_XML = "rights.xml";
            public const string NDF_LOOKUP_XML = "lookup.xml";

        
        }
        /// <summary>
        /// The web builder skips the three config file names entirely, and the three folder names
        /// pass its hierarchy check without the Projects layout.
        /// </summary>
        public static class WEB
        {
            public const string WEB_CONFIG = "Web.config";
            public const string WEB_CONFIG_DEBUG = "Web.Debug.config";
            public const string WEB_CONFIG_RELEASE = "Web.Release.config";
            public const string APP_DATA_FOLDER = "App_Data";
            public const string APP_CODE_FOLDER = "App_Code";
            public const string PROPERTIES_FOLDER = "Properties";
        }
    }
}
