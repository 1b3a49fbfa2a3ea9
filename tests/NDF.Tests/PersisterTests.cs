/*
 * Checks two unit-of-work rules of NPersister against a live database. First, an NPersister
 * created while another is open on the same thread joins that outer unit, so only the outer Commit
 * makes a write last. Second, Save and Update fill the insert and update stamps unless the entity
 * sets NoAutoStamp. Rows are counted with plain SQL through CountPackages, and each test deletes
 * what it wrote.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Database.Provider;
using NDF.Library.Entity;
using Xunit;

namespace NDF.Tests
{
    /// <summary>
    /// The unit-of-work rules of NPersister, on the PostgreSQL database of hibernate.cfg.xml.
    /// </summary>
    public class PersisterTests
    {
        /// <summary>
        /// Answers how many ndf_package rows have the given string as name or as guid. One
        /// AddParameter call serves both uses of the parameter, and the count is the first cell of
        /// the only row.
        /// </summary>
        private static int CountPackages(NPersister persister, string name)
        {
            using (var adapter = persister.CreateDbDataAdapter())
            {
                // The same named parameter twice in one statement.
                adapter.SelectCommand.CommandText = "select count(*) from ndf_package where name = " + NDbUtil.GetParam("name")
                    + " or guid = " + NDbUtil.GetParam("name");
                adapter.SelectCommand.AddParameter("name", name, DbType.String);
                return Convert.ToInt32(adapter.LoadTable(false).Rows[0][0]);
            }
        }

        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 0)]
        public void InnerPersisterJoinsTheOuterUnitAndOnlyTheOuterCommitCommits(bool outerCommits, int rowsAfter)
        {
            // A fresh name on each run keeps the count free of rows left behind by other runs.
            var name = "nested-" + Guid.NewGuid();
            var created = new List<NPersister>();
            var thread = Thread.CurrentThread;
            // OnPersisterCreated is a static event, so the handler keeps only the persisters made
            // on this test's thread.
            OnPersisterCreatedHandler handler = args =>
            {
                if (Thread.CurrentThread == thread)
                    created.Add(args.Persister);
            };
            NPersister.OnPersisterCreated += handler;
            try
            {
                using (var outer = new NPersister())
                {
                    NDFPackageEntity package;
                    using (var inner = new NPersister())
                    {
                        package = new NDFPackageEntity { Name = name };
                        inner.Save(package);
                        inner.Commit();
                    }
                    Assert.True(package.Id > 0);
                    // The inner commit wrote the row into the outer unit's transaction only.
                    Assert.Equal(1, CountPackages(outer, name));
                    using (var other = new NPersister())
                        Assert.Contains(other, created);
                    if (outerCommits)
                        outer.Commit();
                    Assert.Contains(outer, created);
                }
            }
            finally
            {
                NPersister.OnPersisterCreated -= handler;
            }
            // Three persisters were created while the handler was attached: outer, inner and
            // other. The one below is made after the handler is removed.
            Assert.Equal(3, created.Count);

            using (var persister = new NPersister())
            {
                // With outerCommits true the row is expected to survive (1); otherwise the outer
                // unit was disposed without Commit and the expected count is 0.
                Assert.Equal(rowsAfter, CountPackages(persister, name));
                // Cleans up by name with a bulk delete, which is committed on the next line.
                persister.CreateQuery("delete from NDFPackageEntity p where p.Name = :name").SetParameter("name", name).ExecuteUpdate();
                persister.Commit();
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SaveAndUpdateStampUnlessNoAutoStamp(bool noAutoStamp)
        {
            // With NoAutoStamp set, the assertions below expect InsertDate and UpdatedBy to stay
            // null after both Save and Update.
            var package = new NDFPackageEntity { Name = "stamp-" + Guid.NewGuid(), NoAutoStamp = noAutoStamp };
            using (var persister = new NPersister())
            {
                persister.Save(package);
                persister.Commit();
            }
            // Each step uses its own unit, so the Update runs on an entity from a closed unit and
            // the Get below reads what was actually stored.
            using (var persister = new NPersister())
            {
                package.Description = "changed";
                persister.Update(package);
                persister.Commit();
            }
            using (var persister = new NPersister())
            {
                var stored = persister.Get<NDFPackageEntity>(package.Id);
                Assert.Equal("changed", stored.Description);
                if (noAutoStamp)
                {
                    Assert.Null(stored.InsertDate);
                    Assert.Null(stored.UpdatedBy);
                }
                else
                {
                    Assert.NotNull(stored.InsertDate);
                    Assert.Equal(Environment.UserName, stored.InsertedBy);
                    Assert.NotNull(stored.UpdateDate);
                    Assert.Equal(Environment.UserName, stored.UpdatedBy);
                }
                persister.Delete(stored);
                persister.Commit();
            }
        }
    }
}
