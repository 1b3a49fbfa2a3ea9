/*
 * Plain data shapes for a package menu. A package holds one titled menu whose items are either
 * pages, with a viewer URL and a raw URL, or sub-menus that nest further items.
 */
namespace NDF.API.Common
{
    public class MenuItem
    {
        public string DisplayName { get; set; }
    }

    public class PackageMenu
    {
        public string MenuTitle { get; set; }       
        public MenuItem[] MenuItems { get; set; }
    }

    public class NDFPackage
    {
        public string Name { get; set; }
        public PackageMenu Menu { get; set; }
    }

    public class PageItem:MenuItem
    {
        public string Url { get; set; }
        public string RawUrl { get; set; }
    }

    public class SubMenu:MenuItem
    {
        public MenuItem[] SubItems { get; set; }
    }

}
