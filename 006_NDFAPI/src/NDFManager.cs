/*
 * Loads every package's name and menu through an NHibernate query and turns them into the public
 * menu model. The static constructor of NDFManager throws when the server setting is not assigned,
 * so the first use of the class fails. GetNDFPackages opens a persister, projects the entities and
 * passes them to NDFMapper, which walks each menu recursively. Each page item becomes a link that
 * joins the server URL, the page path and optional query parameters, wrapped into the content
 * viewer pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NDF.API.Cfg;
using NDF.API.Common;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Utils.Extensions;
using NHibernate.Transform;
using NDF.Library.Entity;
using NDF.Resources;
using Dorlevel.Framework.Resource;

namespace NDF.API
{
    public sealed class NDFManager
    {
        static NDFManager()
        {
            // A throw here surfaces as a TypeInitializationException on every later use of
            // NDFManager, because a failed static constructor is not retried.
            if (NDFAPIConfigurator.NDFServerUrl.NotAssigned())
            {
                throw new Exception(string.Format(NLanguageResource.Translate(LangNDFService.ConfigurationEntryNotFound), "ndfapi.server"));
            }
        }
        public static NDFPackage[] GetNDFPackages(KeyValuePair<string,string>[] urlParameters)
        {
            using (var ndfPersister = new NPersister())
            {
                // HQL projection: the aliases must equal the NDFPackageEntity property names for
                // AliasToBean to set them.
                string ndfQuery = @"select p.Name as Name, p.Menu as Menu from NDFPackageEntity p";
                var packages = ndfPersister.CreateQuery(ndfQuery)
                    .SetResultTransformer(Transformers.AliasToBean<NDFPackageEntity>())
                    .List<NDFPackageEntity>();

                return NDFMapper.MapNDFPackages(packages, urlParameters);
            }
        }

        public static NDFPackage[] GetNDFPackages()
        {
            // Null parameters mean no query string is added to page URLs.
            return GetNDFPackages(null);
        }
    }

    internal  sealed class NDFMapper
    {
        public static NDFPackage[] MapNDFPackages(IEnumerable<NDFPackageEntity> entities)
        {
            return NDFMapper.MapNDFPackages(entities,null);
        }

        public static NDFPackage[] MapNDFPackages(IEnumerable<NDFPackageEntity> entities,KeyValuePair<string,string>[] urlParameters)
        {
            // A null collection maps to null rather than to an empty array.
            if (entities.NotAssigned())
            {
                return null;
            }

            return entities.Select(p =>  MapNDFPackage(p,urlParameters)).ToArray();
        }

        public static NDFPackage MapNDFPackage(NDFPackageEntity entity)
        {
            return MapNDFPackage(entity, null);
        }

         public static NDFPackage MapNDFPackage(NDFPackageEntity entity,KeyValuePair<string,string>[] urlParameters)
         {
             if (entity.NotAssigned())
             {
                 return null;
             }
             return new NDFPackage()
                        {
                            Name = entity.Name,
                            Menu = MapNDFMenu(entity.Menu, urlParameters)
                        };
        }

         private static PackageMenu MapNDFMenu(NDF.Build.Menu.NDFMenu nDFMenu, KeyValuePair<string, string>[] urlParameters)
         {
             // A menu without an item list maps to null, so the package gets no PackageMenu at
             // all.
             if (nDFMenu.NotAssigned() || nDFMenu.Items.NotAssigned())
             {
                 return null;
             }

             return new PackageMenu() 
             { 
                    MenuTitle  = nDFMenu.MenuTitle,
                    MenuItems = MapMenuItems(nDFMenu.Items, urlParameters)
             };
         }

         private static MenuItem[] MapMenuItems(List<NDF.Build.Menu.NDFMenuItem> menuItems, KeyValuePair<string, string>[] urlParameters)
         {
             if (menuItems.NotAssigned())
             {
                 return null;
             }
             // {0} marks where the encoded page URL goes in the viewer pattern.
             string contentViewer = NDFAPIConfigurator.ContentViewer ?? "~/ContentViewer?p={0}";
             string ndfUrl = NDFAPIConfigurator.NDFServerUrl.TrimEnd(new char[] { '\\', '/' });

             // The array keeps the source length. Slots for pages lacking a path or display text,
             // and for items of any other kind, stay null.
             MenuItem[] items = new MenuItem[menuItems.Count];
             for (int i = 0; i < items.Length; i++)
             {
                 var item = menuItems[i];
                if (item is NDF.Build.Menu.NDFMenuPage)
                {
                    var page = (NDF.Build.Menu.NDFMenuPage)item;
                    if (page.Path.Assigned() && page.Display.Assigned())
                    {
                        string url = ndfUrl + "/"+ FixMenuPath(page.Path);
                        if (urlParameters.Assigned() && urlParameters.Length>0)
                        {
                            // Pairs are joined in order as given, e.g. (lang,en),(x,1) gives
                            // 'lang=en&x=1'.
                            string urlPars = string.Join("&", urlParameters.Select(p => (p.Key + "=" + p.Value)).ToArray());                            
                            url += "?" + urlPars;
                        }
                        // The page URL is one value of the viewer's query, so it is encoded whole.
                        items[i] = new PageItem()
                        { 
                            Url = string.Format(contentViewer, Uri.EscapeDataString(url.Replace("\\","/"))),
                            RawUrl = url,
                            DisplayName = page.Display};                        
                    }
                   
                }
                else if (item is NDF.Build.Menu.NDFMenuFolder)
                {
                    // Folders recurse with the same parameters, so nested pages get the same query
                    // string.
                    items[i] = new SubMenu() 
                    {
                        DisplayName = item.Display,
                        SubItems = MapMenuItems(((NDF.Build.Menu.NDFMenuFolder)item).Items,urlParameters)
                    };
                }                
             }

             return items;
         }

         /// <summary>
         /// Turns backslashes into slashes and drops one leading slash, e.g. '\docs\a.htm' becomes
         /// 'docs/a.htm'.
         /// </summary>
         private static string FixMenuPath(string path)
         {
             string fixedPath = path;
             fixedPath = fixedPath.Replace("\\","/");
             if (fixedPath.StartsWith("/"))
             {
                 fixedPath = fixedPath.Substring(1);                 
             }
             return fixedPath;
         }
     
    }
}
