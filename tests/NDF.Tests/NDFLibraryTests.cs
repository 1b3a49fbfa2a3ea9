/*
 * Exercises NDFDAO and NDFManager against the database. Packages are stored with NPersister, read
 * back as menus of links, looked up with their files, and deleted. The tests also check that
 * lookups are unique by code. They check that value-typed fields survive a round trip: the package
 * menu, a file's type list and a lookup's metadata. Names, GUIDs and codes are made unique with
 * new GUIDs, so a test never meets rows left by other runs. Each test deletes its package or
 * lookup at the end, two of them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorlevel.Framework.Persister;
using NDF.API;
using NDF.API.Common;
using NDF.Build.Menu;
using NDF.Library.DataAccess;
using NDF.Library.Entity;
using Xunit;

namespace NDF.Tests
{
    /// <summary>
    /// NDF.Library's data access and NDF.API's package menus, on the PostgreSQL database of
    /// hibernate.cfg.xml.
    /// </summary>
    public class NDFLibraryTests
    {
        /// <summary>
        /// The menu covers each case that link building meets: a page whose path has a leading
        /// backslash, a page with no path, and a folder holding one page.
        /// </summary>
        private static NDFMenu TwoLevelMenu()
        {
            var menu = new NDFMenu { MenuTitle = "Sales" };
            menu.Items.Add(new NDFMenuPage { Name = "orders", Display = "Orders", Path = @"\Projects\Sales\Orders.aspx" });
            menu.Items.Add(new NDFMenuPage { Name = "draft", Display = "Draft" });
            var reports = new NDFMenuFolder { Name = "reports", Display = "Reports" };
            reports.Items.Add(new NDFMenuPage { Name = "monthly", Display = "Monthly", Path = @"Projects\Sales\Monthly.aspx" });
            menu.Items.Add(reports);
            return menu;
        }

        private static NDFPackageEntity StorePackage(NDFMenu menu)
        {
            // Name and Guid come from new GUIDs, so each stored package is unique. Active is set,
            // and a null menu is allowed.
            var package = new NDFPackageEntity { Name = "pkg-" + Guid.NewGuid(), Guid = Guid.NewGuid().ToString(), Description = "test", Menu = menu, Active = true };
            using (var persister = new NPersister())
            {
                persister.Save(package);
                persister.Commit();
            }
            return package;
        }

        [Fact]
        public void PackageMenusBecomeLinksWithAndWithoutUrlParameters()
        {
            var package = StorePackage(TwoLevelMenu());
            try
            {
                // The stored package is picked out by its unique name among all packages
                // NDFManager returns.
                var plain = NDFManager.GetNDFPackages().Single(p => p.Name == package.Name).Menu;
                Assert.Equal("Sales", plain.MenuTitle);
                var orders = (PageItem)plain.MenuItems[0];
                Assert.Equal("Orders", orders.DisplayName);
                Assert.Equal("http://ndf.test/root/Projects/Sales/Orders.aspx", orders.RawUrl);
                Assert.Equal("~/ContentViewer?p=http%3A%2F%2Fndf.test%2Froot%2FProjects%2FSales%2FOrders.aspx", orders.Url);
                // A page without a path keeps its slot empty.
                Assert.Null(plain.MenuItems[1]);
                // The folder at index 2 becomes a SubMenu whose single item is built the same way.
                var reports = (SubMenu)plain.MenuItems[2];
                Assert.Equal("Reports", reports.DisplayName);
                Assert.Equal("http://ndf.test/root/Projects/Sales/Monthly.aspx", ((PageItem)reports.SubItems.Single()).RawUrl);

                // Parameters are appended in order as a query string, so a=1 and b=2 give
                // ?a=1&b=2. Url then escapes the whole result.
                var parameters = new[] { new KeyValuePair<string, string>("a", "1"), new KeyValuePair<string, string>("b", "2") };
                var withParameters = NDFManager.GetNDFPackages(parameters).Single(p => p.Name == package.Name).Menu;
                var monthly = (PageItem)((SubMenu)withParameters.MenuItems[2]).SubItems[0];
                Assert.Equal("http://ndf.test/root/Projects/Sales/Monthly.aspx?a=1&b=2", monthly.RawUrl);
                Assert.Equal("~/ContentViewer?p=" + Uri.EscapeDataString(monthly.RawUrl), monthly.Url);
            }
            finally
            {
                NDFDAO.DeletePackage(package.Id);
            }
        }

        [Fact]
        public void PackagesAndTheirFilesAreFoundAndDeletedTogether()
        {
            var package = StorePackage(null);
            // ProjectId ties the file to the package, and the test expects deleting the package to
            // remove the file too.
            var file = new NDFFileEntity { Name = "Sales.Entity-" + package.Guid + ".dll", Content = new byte[] { 1, 2, 3 }, FileType = NDFFileType.Entity, ProjectId = package.Id };
            using (var persister = new NPersister())
            {
                persister.Save(file);
                persister.Commit();
            }

            // Finding the package needs no name: a null name with the GUID is enough.
            var found = NDFDAO.GetNDFPackage(null, package.Guid);
            Assert.Equal(package.Id, found.Id);
            Assert.Equal(package.Name, found.Name);
            Assert.Contains(NDFDAO.GetAllProjects(), p => p.Id == package.Id && p.Description == "test");
            Assert.True(NDFDAO.IsNDFileExists(file.Name));
            Assert.Equal(new byte[] { 1, 2, 3 }, NDFDAO.GetFileEntity(file.Name).Content);
            Assert.Contains(NDFDAO.GetEntityLibs(), f => f.Name == file.Name && f.ProjectId == package.Id);

            NDFDAO.DeletePackage(package.Id);
            // After the delete, neither the package, looked up by both name and GUID, nor its file
            // is found.
            Assert.Null(NDFDAO.GetNDFPackage(package.Name, package.Guid));
            Assert.False(NDFDAO.IsNDFileExists(file.Name));
        }

        [Fact]
        public void LookupIsSavedByCodeUpdatedPreviewedAndDeleted()
        {
            var code = "LK" + Guid.NewGuid().ToString("N");
            // SaveLookup returns the saved entity, which now carries its new Id.
            var lookup = NDFDAO.SaveLookup(new NDFLookupEntity { Code = code, Name = "first", Metadata = new LookupMetadata { Source = "ndf_lookup" } });
            try
            {
                Assert.True(lookup.Id > 0);
                // A new lookup with a code in use is refused.
                Assert.Throws<Exception>(() => NDFDAO.SaveLookup(new NDFLookupEntity { Code = code, Name = "second" }));
                lookup.Name = "renamed";
                // Saving the same entity again updates it instead of counting as a second lookup
                // with that code.
                NDFDAO.SaveLookup(lookup);
                Assert.Equal("renamed", NDFDAO.GetAllLookups().Single(l => l.Code == code).Name);

                // The preview reports the query's columns under the names the select gives them,
                // aliases included.
                var columns = NDFDAO.GetLookupPreview("select code, name as title from " + lookup.Metadata.Source);
                Assert.Equal(new[] { "code", "title" }, columns.Select(c => c.ColumnName));
            }
            finally
            {
                NDFDAO.DeleteLookup(lookup);
            }
            // This check sits after the finally block, so it runs only when the body passed.
            Assert.DoesNotContain(NDFDAO.GetAllLookups(), l => l.Code == code);
        }

        [Fact]
        public void ValueTypesRoundTripThroughTheDatabase()
        {
            var package = StorePackage(TwoLevelMenu());
            var file = new NDFFileEntity { Name = "types-" + package.Guid, TypeList = new[] { "A.Customer", "A.Order" }, ProjectId = package.Id };
            var lookup = new NDFLookupEntity
            {
                Code = "VT" + Guid.NewGuid().ToString("N"),
                Metadata = new LookupMetadata
                {
                    Source = "customers",
                    Criteria = "active = 1",
                    Columns = new List<LookupColumn>
                    {
                        new LookupColumn { ColumnName = "id", IsPk = true },
                        new LookupColumn { ColumnName = "name", IsDescription = true, OrderDirection = ColumnOrderDirection.Desc }
                    }
                }
            };
            using (var persister = new NPersister())
            {
                persister.Save(file);
                persister.Save(lookup);
                persister.Commit();
            }

            // A second persister reads the rows back, so the values are loaded again rather than
            // taken from the saving one.
            using (var persister = new NPersister())
            {
                var menu = persister.Get<NDFPackageEntity>(package.Id).Menu;
                Assert.Equal("Sales", menu.MenuTitle);
                // The path comes back exactly as stored, leading backslash included; only link
                // building rewrites it.
                Assert.Equal(@"\Projects\Sales\Orders.aspx", ((NDFMenuPage)menu.Items[0]).Path);
                Assert.Equal("Monthly", ((NDFMenuFolder)menu.Items[2]).Items.Single().Display);

                Assert.Equal(new[] { "A.Customer", "A.Order" }, persister.Get<NDFFileEntity>(file.Id).TypeList);

                var metadata = persister.Get<NDFLookupEntity>(lookup.Id).Metadata;
                Assert.Equal("customers", metadata.Source);
                Assert.Equal("active = 1", metadata.Criteria);
                // PkColumn is the column marked IsPk. OrderedColumns holds just the one column
                // given an order direction, since id has none.
                Assert.Equal("id", metadata.PkColumn.ColumnName);
                Assert.Equal(ColumnOrderDirection.Desc, metadata.OrderedColumns.Single().OrderDirection);

                // The lookup is deleted through the persister. The package is deleted through
                // NDFDAO, which the file test expects to remove the file tied to it as well.
                persister.Delete(persister.Get<NDFLookupEntity>(lookup.Id));
                persister.Commit();
            }
            NDFDAO.DeletePackage(package.Id);
        }
    }
}
