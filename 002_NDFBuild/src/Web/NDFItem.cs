/*
 * Abstract base of the web application tree nodes, serialized as item with name and relativePath
 * elements. XmlInclude lets lists typed as NDFItem hold both folders and files.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace NDF.Build.Web
{
    [Serializable]
    [XmlType("item", Namespace = "http://www.vendor.example/ndf")]
    [XmlInclude(typeof(NDFDirectory))]
    [XmlInclude(typeof(NDFFile))]
    public abstract class NDFItem : IEquatable<NDFItem>
    {
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("relativePath")]
        public string RelativePath { get; set; }
        protected CultureInfo Culture = CultureInfo.GetCultureInfo("en-US");

        public NDFItem() { }

        public NDFItem(string name, string relativePath)
        {
            Name = name;
            RelativePath = relativePath;
        }
        #region IEquatable<NDFItem> Members
        public bool Equals(NDFItem other)
        {
            if ((Object)other == this)
            {
                return true;
            }
            if (other == null)
            {
                return false;
            }
            // Two items are equal when their names match after en-US upper-casing, whatever their
            // relative paths, so "Default.aspx" in two different folders counts as equal.
            if (other.Name.ToUpper(Culture) == this.Name.ToUpper(Culture))
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
