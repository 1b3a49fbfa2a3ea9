/*
 * Root of the XML project description that NDFAssemblyLoader reads from the "__application.ndf"
 * resource: an id, a name and the directory element. Both constructors create an empty
 * ProjectDirectory.
 */
using System;
using System.Xml.Serialization;

namespace NDF.Build.Web
{
    [Serializable]
    [XmlRoot("ndfProject", Namespace = "http://www.vendor.example/ndf")]
    public class NDFProjectFile
    {
        [XmlElement("id")]
        public string Id { get; set; }
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("directory")]
        public NDFRoot ProjectDirectory { get; set; }

        public NDFProjectFile() {
            ProjectDirectory = new NDFRoot();
        }

        public NDFProjectFile(string id, string name) : this()
        {
            Name = name;
            Id = id;
        }
    }
}
