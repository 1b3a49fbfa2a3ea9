/*
 * Static data-access helpers for the package, file and lookup tables. Each method opens its own
 * NPersister in a using block, so no session or transaction spans two calls. Reads use HQL with
 * named parameters, and several of them project selected columns into new objects through
 * AliasToBean, which leaves unselected properties at their defaults. Write methods call Commit
 * once before the persister is disposed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Persister;

using NDF.Library.Entity;
using NHibernate;
using NHibernate.Criterion;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Persister.Database.Provider;
using NHibernate.Transform;
using NDF.Library.Conf;
using Dorlevel.Framework.Resource;
using NDF.Resources;

namespace NDF.Library.DataAccess
{
    public sealed class NDFDAO
    {
        /// <summary>
        /// NDF Package Entity Bilgilerini Geri Döndürür
        /// </summary>
        public static NDFPackageEntity GetNDFPackage(string name, string projectId)
        {
            using (NPersister context = new NPersister())
            {
                string hsql = @"Select p.Id as Id,
                                   p.Name as Name,
                                   p.Guid as Guid,
                                   p.Description as Description,
                                   p.InsertDate as InsertDate
                                from NDFPackageEntity p where p.Name=:name or p.Guid=:guid";
                // Matches on either name or guid. UniqueResult returns null when nothing matches,
                // and throws when the two conditions hit different rows, such as the name of one
                // package and the guid of another.
                return context.CreateQuery(hsql)
                              .SetParameter<string>("name", name)
                              .SetParameter<string>("guid", projectId)
                              .SetResultTransformer(Transformers.AliasToBean<NDFPackageEntity>())
                              .UniqueResult<NDFPackageEntity>();
            }
        }


        /// <summary>
        /// Sistemdeki tüm entity assemblylerini geri döndürür.
        /// </summary>
        public static NDFFileEntity[] GetEntityLibs()
        {
            using (NPersister context = new NPersister())
            {
                string hsql = @"Select e.Id as Id,
                                   e.ProjectId as ProjectId,
                                   e.Content as Content,
                                   e.Name as Name
                            from NDFFileEntity e where e.FileType = :type";

                // Loads the Content bytes of every entity-type file into one list; TypeList,
                // FileType and the dates stay unset on the returned objects.
                return context.CreateQuery(hsql)
                              .SetParameter<NDFFileType>("type",NDFFileType.Entity)
                              .SetResultTransformer(Transformers.AliasToBean<NDFFileEntity>())
                              .List<NDFFileEntity>()
                              .ToArray();
            }
        }

        public static bool IsNDFileExists(string name)
        {
            using (NPersister context = new NPersister())
            {
                string hsql = @"select count(f) from NDFFileEntity f where f.Name = :name";
                // True only when exactly one row has this name; zero rows or several rows give
                // false.
                return Convert.ToInt32(context.CreateQuery(hsql)
                                              .SetParameter<string>("name", name)
                                              .UniqueResult()) == 1;
            }
        }

        public static NDFFileEntity GetFileEntity(string name)
        {
            using (NPersister context = new NPersister())
            {
                string hsql = @"select f from NDFFileEntity f where f.Name = :name";
                // Returns the full mapped entity, or null when no row matches; UniqueResult throws
                // if the name matches more than one row.
                return context.CreateQuery(hsql)
                              .SetParameter<string>("name", name)
                              .UniqueResult<NDFFileEntity>();
            }
        }

        public static NDFPackageEntity[] GetAllProjects()
        {
            using (NPersister context = new NPersister())
            {
                // Only Id, Name and Description are filled in; Guid and InsertDate stay at their
                // defaults.
                string hsql = @"select p.Id as Id,p.Name as Name,p.Description as Description from NDFPackageEntity p";

                return context.CreateQuery(hsql)
                              .SetResultTransformer(Transformers.AliasToBean<NDFPackageEntity>())
                              .List<NDFPackageEntity>()
                              .ToArray();
            }
        }

        public static NDFLookupEntity SaveLookup(NDFLookupEntity lookup)
        {
            using (NPersister context = new NPersister())
            {
                string hsql = "select count(*) from NDFLookupEntity l where l.Code = :code";
                // The duplicate check is by code across all lookups, and Id 0 marks a new lookup.
                // A new lookup whose code already exists throws the translated LookupExists
                // message with that code, while a lookup with a nonzero Id is updated.
                int exist = Convert.ToInt32(context.CreateQuery(hsql).SetParameter<string>("code", lookup.Code).UniqueResult());

                if(exist > 0)
                {
                    if(lookup.Id  != 0)
                    {
                        context.Update(lookup);
                    }
                    else
                    {
                        throw new Exception(string.Format(NLanguageResource.Translate(LangNDFCommon.LookupExists), lookup.Code));
                    }
                }
                else
                {
                    // Reached whenever no lookup has this code, whatever the Id.
                    context.Save(lookup);
                }

                context.Commit();

                return lookup;
            }
        }

        public static void DeleteLookup(NDFLookupEntity lookup)
        {
            using (NPersister context = new NPersister())
            {
                context.Delete(lookup);
                context.Commit();
            }
        }

        public static IList<NDFLookupEntity> GetAllLookups()
        {
            using (NPersister context = new NPersister())
            {
                return context.QueryOver<NDFLookupEntity>().List();
            }
        }

        public static LookupColumn[] GetLookupPreview(string sql)
        {
            using (NPersister context = new NPersister())
            {
                // Only the schema of the query result is loaded, and each LookupColumn gets just
                // its ColumnName; index, display text and flags stay at their defaults. For
                // example, a query returning three columns yields three entries in column order.
                NDbDataAdapter dataAdapter = context.CreateDbDataAdapter();
                dataAdapter.SelectCommand.CommandText = sql;
                var tbl = dataAdapter.LoadSchema();

                var columns = new LookupColumn[tbl.Columns.Count];
                for(int i=0;i<columns.Length;i++)
                {
                    columns[i] = new LookupColumn() { ColumnName = tbl.Columns[i].ColumnName };
                }
                return columns;
            }
        }

        public static bool TestConnectionString()
        {
            try
            {
                using (var persister = new NPersister())
                {
                    // Success means only that the persister could be constructed and disposed
                    // without an exception; no query runs here.
                    return true;
                }
            }
            catch
            {
                return false;
            }
            
        }


        public static void DeletePackage(long id)
        {
            string deletePackageHql = @"Delete From NDFPackageEntity p where p.Id=:id";
            string deleteFilesHsql = @"Delete From NDFFileEntity f where f.ProjectId=:projectId";
            using (NPersister context = new NPersister())
            {
                // File rows are removed first, matched on ProjectId, then the package row, and
                // both bulk deletes commit together. HQL bulk deletes do not trigger entity
                // cascades.
                context.CreateQuery(deleteFilesHsql)
                       .SetParameter<long>("projectId", id).ExecuteUpdate();
                context.CreateQuery(deletePackageHql)
                       .SetParameter<long>("id", id).ExecuteUpdate();
                
                context.Commit();
            }
        }

        public static void DeleteAllProjects()
        {
            // Each project handed to BaseDAO.Delete is a projection from GetAllProjects that holds
            // only Id, Name and Description. This loop runs none of the file-row deletes that
            // DeletePackage runs.
            NDFPackageEntity[] projects = GetAllProjects();
            foreach (var project in projects)
            {
                BaseDAO.Delete(project);
            }
        }

        public static DataTable GetTableColumns(string sql)
        {
            using (NPersister context = new NPersister())
            {
                NDbDataAdapter dataAdapter = context.CreateDbDataAdapter();
                dataAdapter.SelectCommand.CommandText = sql;
                return dataAdapter.LoadTable(false);
            }
        }

    }
}
