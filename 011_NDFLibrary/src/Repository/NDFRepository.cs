/*
 * XML-serializable record of where NDF content is kept: a named repository, its storage kind and a
 * URI.
 */
using System.Xml.Serialization;

namespace NDF.Library.Repository
{
    [XmlType("ndfApplication", Namespace = "http://www.dorlevel.com.tr/ndf")]
    public class NDFRepository
    {
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("repositoryType")]
        public NDFRepositoryType RepositoryType { get; set; }
        [XmlElement("uri")]
        public string Uri { get; set; }
    }

    /// <summary>
    /// Storage kinds that a repository's URI can point to.
    /// </summary>
    public enum NDFRepositoryType
    {
        Database = 0,
        FileSystem = 1,
        AzureBlobStorage = 2
    }
}
