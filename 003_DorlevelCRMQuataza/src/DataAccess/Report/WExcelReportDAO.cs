/*
 * Stores and lists saved Excel report records (BELRORA_ExcelReportsEntity) and looks up region
 * nodes. Each save or delete opens its own NPersister and commits within it. Listing goes through
 * CRMCommonDAO.PageOf with HQL filtered by report type and node, defaulting to the logged-in
 * user's node.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Entity.Channel;

using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Utils.Extensions;
using NHibernate.Criterion;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WExcelReportDAO
    {
        public static IList<NodeEntity> GetRegions(int? nodeId = null)
        {
            try
            {
                // Regions are nodes of the current account with NodeTypeId 3, optionally narrowed
                // to one Code. Only Code and Name are loaded, and any failure returns null.
                Conjunction cConj = Restrictions.Conjunction();
                cConj.Add(Restrictions.Eq("AccountId", WLogonDetail.Current.AccountId));
                cConj.Add(Restrictions.Eq("NodeTypeId", 3));
                if (nodeId != null)
                {
                    cConj.Add(Restrictions.Eq("Code", nodeId));
                }
                string[] columns = { "Code", "Name" };
                return BaseDAO.GetSelectColumnsByCriteria<NodeEntity>(cConj, columns);
            }
            catch
            {
                return null;
            }
        }

        public static BELRORA_ExcelReportsEntity Get(string id)
        {
            // id must be numeric text: Convert.ToInt32 throws on anything else and turns null into
            // 0.
            var entity = BaseDAO.Get<BELRORA_ExcelReportsEntity>(Convert.ToInt32(id));
            return entity;
        }

        /// <summary>
        /// Returns the saved report; if the save fails it is rolled back and the error is rethrown.
        /// </summary>
        public static BELRORA_ExcelReportsEntity SaveExcelReport(BELRORA_ExcelReportsEntity report)
        {
            using (NPersister persister = new NPersister())
            {
                try
                {
                    persister.Save(report);
                    persister.Commit();
                }
                catch
                {
                    persister.Rollback();
                    throw;
                }
            }
            return report;
        }

        public static void DeleteExcelReport(BELRORA_ExcelReportsEntity report)
        {
            using (NPersister persister = new NPersister())
            {
                // There is no catch here, so a failed delete propagates and Commit is skipped.
                persister.Delete(report);
                persister.Commit();
            }
        }        
        public static PageOf<BELRORA_ExcelReportsEntity> GetExcelReportData(NGridCommand cmd, BELRORA_ExcelReportTypeEnum? reportType, int? nodeId = null)
        {
            // Only Page and PageSize are taken from the grid command.
            return GetReportData(cmd.Page, cmd.PageSize, reportType, nodeId);
        }

        private static PageOf<BELRORA_ExcelReportsEntity> GetReportData(
            int page,
            int pageSize,
            BELRORA_ExcelReportTypeEnum? reportType,
            int? nodeId = null)
        {
            try
            {
                var from = "from BELRORA_ExcelReportsEntity er";
                var where = "";
                var parameters = new Dictionary<string, object>();
                where += "er.ExcelReportId = :reportType";
                where += " and er.NodeId = :nodeId";
                // The report type is matched as the string form of its byte value, the same form
                // the count and bulk delete queries use.
                parameters.Add("reportType", reportType.ToByte().ToString());
                // Without an explicit nodeId the list is scoped to the logged-in user's node, so
                // by default callers see only their own node's reports.
                if (nodeId.Assigned())
                {
                    parameters.Add("nodeId", nodeId);
                }
                else
                {
                    parameters.Add("nodeId", WLogonDetail.Current.NodeId);
                }


                if (where.Assigned())
                {
                    from += " where " + @where;
                }
                return CRMCommonDAO.PageOf<BELRORA_ExcelReportsEntity>(from, parameters, page, pageSize);
            }
            catch
            {
                // Any query failure is returned as null rather than as an empty page.
                return null;
            }
        }

        public int GetCountOfExcelReports(BELRORA_ExcelReportTypeEnum type, int? nodeId)
        {
            // The count is taken from the Total of a first page of ten rows.
            var from = "from BELRORA_ExcelReportsEntity where ExcelReportId = '" + type.ToByte() + "' and NodeId=" + nodeId;

            PageOf<BELRORA_ExcelReportsEntity> reports = CRMCommonDAO.PageOf<BELRORA_ExcelReportsEntity>(from, null, 1, 10);
            return reports.Total;
        }

        public static void DeleteExcelReport(BELRORA_ExcelReportTypeEnum type, int? nodeId)
        {
            using (NPersister persister = new NPersister())
            {
                // Bulk HQL delete of every report of this type on the node, run with ExecuteUpdate
                // and committed in the same persister.
                var sql = "delete from BELRORA_ExcelReportsEntity where ExcelReportId = '" + type.ToByte() + "' and NodeId = " + nodeId;
                persister.CreateQuery(sql).ExecuteUpdate();
                persister.Commit();
            }
        }
    }
}
