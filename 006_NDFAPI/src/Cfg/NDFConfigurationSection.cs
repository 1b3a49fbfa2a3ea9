/*
 * Defines a typed configuration section with a required server element and optional database and
 * view elements, each carrying one required string attribute. The .NET configuration system fills
 * these objects from the XML when the section is loaded. Every property reads and writes through
 * the base class indexer by the same name given in its ConfigurationProperty attribute.
 */
using System.Configuration;

namespace NDF.API.Cfg
{
    public class NDFConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// IsRequired makes loading the section fail when the server element is absent. Database
        /// and view carry no such flag, so they may be omitted.
        /// </summary>
        [ConfigurationProperty("server", IsRequired = true)]
        public NDFServerElement Server
        {
            // The indexer key has to equal the ConfigurationProperty name for the value to be
            // found.
            get { return (NDFServerElement)this["server"]; }
            set { this["server"] = value; }
        }

        [ConfigurationProperty("database")]
        public NDFDbElement Database
        {
            get { return (NDFDbElement)this["database"]; }
            set { this["database"] = value; }
        }

        [ConfigurationProperty("view")]
        public NDFViewElement View
        {
            get { return (NDFViewElement)this["view"]; }
            set { this["view"] = value; }
        }
        
    }

    public class NDFServerElement : ConfigurationElement
    {
        [ConfigurationProperty("url", IsRequired = true)]
        public string Url
        {
            get { return (string)this["url"]; }
            set { this["url"] = value; }
        }
    }

    public class NDFDbElement : ConfigurationElement
    {
        [ConfigurationProperty("connectionString", IsRequired = true)]
        public string ConnectionString
        {
            get { return (string)this["connectionString"]; }
            set { this["connectionString"] = value; }
        }
    }

    public class NDFViewElement : ConfigurationElement
    {
        [ConfigurationProperty("ndfViewer", IsRequired = true)]
        public string NDFViewer
        {
            get { return (string)this["ndfViewer"]; }
            set { this["ndfViewer"] = value; }
        }
    }
}
