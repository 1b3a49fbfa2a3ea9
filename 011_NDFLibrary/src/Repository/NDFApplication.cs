/*
 * XML-serializable descriptions of an NDF application and of an application instance, which pairs
 * a repository with the URI it is hosted at.
 */
using System.Xml.Serialization;

namespace NDF.Library.Repository
{
    [XmlType("ndfApplication", Namespace = "http://www.dorlevel.com.tr/ndf")]
    public class NDFApplication
    {
        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("description")]
        public string Description { get; set; }

        [XmlElement("ndfSource")]
        public string NDFSource { get; set; }
    }

    [XmlType("ndfApplicationInstance", Namespace = "http://www.dorlevel.com.tr/ndf")]
    public class NDFApplicationInstance
    {
        /// <summary>
        /// Nests the repository's name, type and URI as a child element.
        /// </summary>
        [XmlElement("repository")]
        public NDFRepository Repository { get; set; }

        [XmlElement("hostUri")]
        public string HostUri { get; set; }
    }
}
