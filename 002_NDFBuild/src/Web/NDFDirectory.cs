/*
 * Folder node of the serialized web application tree, written as webApplicationFolder with its
 * children under subItems. Both constructors start with an empty child list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NDF.Build.Web
{
    [Serializable]
    [XmlType("webApplicationFolder", Namespace = "http://www.vendor.example/ndf")]
    public class NDFDirectory : NDFItem
    {
        [XmlArray("subItems")]
        public List<NDFItem> SubItems { get; set; }

        public NDFDirectory()
            : this(null, null)
        {
        }

        public NDFDirectory(string name, string relativePath)
            : base(name, relativePath)
        {
            SubItems = new List<NDFItem>();
        }
    }
}
