/*
 * Models a menu as a tree: NDFMenu holds the top-level items, an NDFMenuFolder holds nested items
 * and an NDFMenuPage is a leaf with a path. The XmlInclude attributes let XmlSerializer handle the
 * concrete subclasses inside lists typed as the abstract NDFMenuItem, and the constructors start
 * each list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NDF.Build.Menu
{
    [Serializable]
    public class NDFMenu
    {
        public string MenuTitle { get; set; }
        public List<NDFMenuItem> Items { get; set; }

        public NDFMenu()
        {
            this.Items = new List<NDFMenuItem>();
        }
    }
    [Serializable]    
    [XmlInclude(typeof(NDFMenuPage))]
    [XmlInclude(typeof(NDFMenuFolder))]
    public abstract class NDFMenuItem
    {
        public string Name { get; set; }
        public string Display { get; set; }
        protected NDFMenuItem() { }
    }
    [Serializable]
    public class NDFMenuFolder : NDFMenuItem
    {
        public List<NDFMenuItem> Items { get; set; }
        public NDFMenuFolder()
        {
            this.Items = new List<NDFMenuItem>();
        }
    }
    [Serializable]
    public sealed class NDFMenuPage : NDFMenuItem
    {
        public string Path { get; set; }
    }
}
