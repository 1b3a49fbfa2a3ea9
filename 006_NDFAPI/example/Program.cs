using System;
using System.Collections.Generic;
using System.IO;
using Dorlevel.Framework.Persister;
using Microsoft.Win32;
using NDF.API;
using NDF.API.Common;
using NDF.Build.Menu;
using NDF.Library.Conf;
using NDF.Library.DataAccess;
using NDF.Library.Entity;

namespace NDFExample
{
    /// <summary>
    /// Runs the jobs of NDF.Library and NDF.API against the database of hibernate.cfg.xml.
    /// Usage: NDFExample.exe [management service address]; the address is written to the registry
    /// value that NDFInstallParams reads.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Writing under HKLM needs write access there; without it CreateSubKey throws and
            // nothing below runs.
            if (args.Length > 0)
            {
                using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Dorlevel\NDF\ManagementService"))
                    key.SetValue("ServiceAddr", args[0]);
            }

            // Runs before the listings, so they read the database after this package is saved or
            // replaced.
            StorePackage("Sales");
            Console.WriteLine("== NDFManager.GetNDFPackages()");
            PrintPackages(NDFManager.GetNDFPackages());
            Console.WriteLine("== NDFManager.GetNDFPackages(customer=42, lang=tr)");
            PrintPackages(NDFManager.GetNDFPackages(new[] { new KeyValuePair<string, string>("customer", "42"), new KeyValuePair<string, string>("lang", "tr") }));

            Console.WriteLine("== Lookups");
            var lookup = NDFDAO.SaveLookup(new NDFLookupEntity
            {
                Code = "PACKAGES",
                Name = "Packages",
                Desc = "NDF packages by name",
                Metadata = new LookupMetadata
                {
                    Source = "ndf_package",
                    Criteria = "active = true",
                    Columns = new List<LookupColumn>
                    {
                        new LookupColumn { ColumnName = "id", IsPk = true, IsHidden = true },
                        new LookupColumn { ColumnName = "name", Display = "Package", IsDescription = true, OrderDirection = ColumnOrderDirection.Asc }
                    }
                }
            });
            // Each listed lookup needs a key column, a description column and at least one ordered
            // column, or this line fails. The one saved above has id as key and name as both
            // description and ascending order.
            foreach (var l in NDFDAO.GetAllLookups())
                Console.WriteLine("lookup {0} {1} '{2}': source {3}, key {4}, description {5}, ordered by {6}", l.Id, l.Code, l.Name,
                    l.Metadata.Source, l.Metadata.PkColumn.ColumnName, l.Metadata.DescColumn.ColumnName, l.Metadata.OrderedColumns[0].ColumnName);
            // For the lookup saved above this reads "select id, name from ndf_package where active
            // = true".
            var preview = NDFDAO.GetLookupPreview("select " + lookup.Metadata.Columns[0].ColumnName + ", " + lookup.Metadata.Columns[1].ColumnName
                + " from " + lookup.Metadata.Source + " where " + lookup.Metadata.Criteria);
            Console.WriteLine("preview columns: {0}", string.Join(", ", Array.ConvertAll(preview, c => c.ColumnName)));
            // The count printed next no longer includes the lookup saved above.
            NDFDAO.DeleteLookup(lookup);
            Console.WriteLine("lookups after delete: {0}", NDFDAO.GetAllLookups().Count);

            Console.WriteLine("== NDFSettings.Current from the config file");
            PrintSettings();
            // ndf.settings_location is read from the program's config file, so the service's
            // settings are read in a domain that has service.config as its config file.
            var setup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "service.config")
            };
            // Static state such as NDFSettings.Current and NDFInstallParams is kept per
            // application domain, so the new domain loads it afresh from service.config.
            // DoCallBack needs a static method, so no object is marshalled.
            AppDomain.CreateDomain("service settings", null, setup).DoCallBack(PrintServiceSettings);
        }

        /// <summary>
        /// Meant to run only in the "service settings" domain; from the default domain it would
        /// read the program's own config file.
        /// </summary>
        private static void PrintServiceSettings()
        {
            Console.WriteLine("== NDFSettings.Current from the management service at {0}", NDFInstallParams.ManagementServiceAddr);
            PrintSettings();
        }

        /// <summary>
        /// Saves a package with a two-level menu, as the management service does on upload,
        /// replacing an earlier one of the same name.
        /// </summary>
        private static void StorePackage(string name)
        {
            // Deleting the earlier package of this name keeps one package per name across runs.
            var earlier = NDFDAO.GetNDFPackage(name, null);
            if (earlier != null)
                NDFDAO.DeletePackage(earlier.Id);

            var menu = new NDFMenu { MenuTitle = name };
            // The three paths have a leading backslash, plain backslashes and forward slashes.
            // PrintItems prints each RawUrl beside its Url, so the listing shows what each form
            // becomes.
            menu.Items.Add(new NDFMenuPage { Name = "orders", Display = "Orders", Path = @"\Projects\Sales\Orders.aspx" });
            var reports = new NDFMenuFolder { Name = "reports", Display = "Reports" };
            reports.Items.Add(new NDFMenuPage { Name = "monthly", Display = "Monthly sales", Path = @"Projects\Sales\Reports\Monthly.aspx" });
            reports.Items.Add(new NDFMenuPage { Name = "yearly", Display = "Yearly sales", Path = "Projects/Sales/Reports/Yearly.aspx" });
            menu.Items.Add(reports);

            using (var persister = new NPersister())
            {
                var package = new NDFPackageEntity { Name = name, Guid = Guid.NewGuid().ToString(), Description = "Sales pages", Menu = menu, Active = true };
                persister.Save(package);
                persister.Commit();
                // Id, InsertDate and InsertedBy are read after Commit, once the persister has
                // saved the package.
                Console.WriteLine("stored package {0} (id {1}, guid {2}) at {3:g} by {4}", package.Name, package.Id, package.Guid, package.InsertDate, package.InsertedBy);
            }
        }

        private static void PrintPackages(NDFPackage[] packages)
        {
            foreach (var package in packages)
            {
                Console.WriteLine("package {0}: menu '{1}'", package.Name, package.Menu.MenuTitle);
                PrintItems(package.Menu.MenuItems, "  ");
            }
        }

        /// <summary>
        /// Recurses into each SubMenu and indents two more spaces per level. An item that is
        /// neither a PageItem nor a SubMenu is skipped.
        /// </summary>
        private static void PrintItems(MenuItem[] items, string indent)
        {
            foreach (var item in items)
            {
                var page = item as PageItem;
                if (page != null)
                    Console.WriteLine("{0}{1} -> {2}  (link {3})", indent, page.DisplayName, page.RawUrl, page.Url);
                var folder = item as SubMenu;
                if (folder != null)
                {
                    Console.WriteLine("{0}{1}/", indent, folder.DisplayName);
                    PrintItems(folder.SubItems, indent + "  ");
                }
            }
        }

        private static void PrintSettings()
        {
            var settings = NDFSettings.Current;
            Console.WriteLine("NDFDirectory={0}", settings.NDFDirectory);
            // The cast prints the NDbType member's name instead of a bare number.
            Console.WriteLine("DbType={0}", (Dorlevel.Framework.Persister.Cfg.NDbType)settings.DbType);
            Console.WriteLine("ConnectionString={0}", settings.ConnectionString);
            Console.WriteLine("EntityAssemblies={0}", string.Join(" | ", settings.EntityAssemblies));
            Console.WriteLine("CacheCleanupThreshold={0}", settings.CacheCleanupThreshold);
            Console.WriteLine("AuthorizationEnabled={0}", settings.AuthorizationEnabled);
        }
    }
}
