/*
 * Leaf node of the web application tree, written as webApplicationFile and holding only the
 * inherited name and relative path.
 */
using System;
using System.Xml.Serialization;
using System.Linq.Expressions;

namespace NDF.Build.Web
{
    [Serializable]
    [XmlType("webApplicationFile", Namespace = "http://www.vendor.example/ndf")]
    public class NDFFile : NDFItem
    {
        public NDFFile() { }
        public NDFFile(string name, string relativePath) : base(name, relativePath) { }
    }
}
