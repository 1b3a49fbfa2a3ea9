/*
 * Serves the waybill report: two list queries over BELRORA_RAPOR_IRSALIYE_SEVK, a summary with one
 * row per distinct waybill header and a detailed one with material lines, plus lookups of one
 * waybill, its item rows and its transport data by delivery number. The list and item queries use
 * the inherited query builder and limit external users to their own dealer code; the static
 * GetWaybill goes through CRMCommonDAO.PageOf with an HQL query, and GetWaybillTransport through a
 * named query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using NHibernate.Transform;

using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Main;
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Common;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.DataAccess;

using Dorlevel.Framework.Common;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Persister.Database.Provider;

using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;

using Dorlevel.CRM.Quataza.DataAccess.Report;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WWaybillReportDAO : WReportBaseDAO
    {
        public IList GetWaybillData(RIWaybill filter, Nullable<Int32> top = null)
        {
            IList listData;
            using (NPersister persister = new NPersister())
            {
                Top(top);

                // FIILI_MH_TARIHI is text; SUBSTRING takes characters 4–5, 1–2 and 7–10, so a
                // value laid out as DD.MM.YYYY is rebuilt as MM.DD.YYYY before the CAST, whose
                // reading follows the session's date format setting. The '00.00.0000' value has no
                // ELSE branch and gives a NULL BELGE_TARIHI. DISTINCT folds rows that agree on
                // every selected column, so the item lines of one delivery collapse when these
                // columns match.
                Sql("SELECT DISTINCT BAYI_ADI, BAYI_KODU, IRSALIYE_NO, TESLIMAT_NO, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI," +
                    " FIILI_MH_TARIHI, CAST(TOPLAM_AGIRLIK AS FLOAT) TOPLAM_AGIRLIK," +
                    " CASE WHEN FIILI_MH_TARIHI <> '00.00.0000' THEN CAST(SUBSTRING(FIILI_MH_TARIHI,4,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,1,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,7,4) AS DATETIME) END BELGE_TARIHI" +
                    "  FROM BELRORA_RAPOR_IRSALIYE_SEVK WITH(NOLOCK) ");

                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("BAYI_KODU = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("BAYI_KODU = :customerCode");
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }
                // LIKE with % on both sides matches the text anywhere in the column; a % or _ in
                // the user's text also acts as a wildcard.
                if (filter.DeliveryCustomerName.Assigned())
                {
                    AppendWhereSql("TESLIM_ALAN_ADI LIKE :deliveryCustomerCode");
                    AddParameter("deliveryCustomerCode", "%" + filter.DeliveryCustomerName + "%");
                }
                if (filter.InvoiceNo.Assigned())
                {
                    AppendWhereSql("SAS_NO LIKE :invoiceNo");
                    AddParameter("invoiceNo", "%" + filter.InvoiceNo  + "%");
                }
                if (filter.StatusDescription.Assigned())
                {
                    AppendWhereSql("ACIKLAMA LIKE :statusDescription");
                    AddParameter("statusDescription", "%" + filter.StatusDescription + "%");
                }
                if (filter.DocumentDateLowerBound.Assigned())
                {
                    // Rows with a NULL or '00.00.0000' date never satisfy a date bound. The bound
                    // keeps its time part, so a lower bound at 10:00 excludes rows of that same
                    // day, whose converted value is midnight.
                    AppendWhereSql("(FIILI_MH_TARIHI IS NOT NULL AND FIILI_MH_TARIHI <> '00.00.0000' AND CAST(SUBSTRING(FIILI_MH_TARIHI,4,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,1,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,7,4) AS DATETIME) >= :documentDateLB)");
                    AddParameter("documentDateLB", filter.DocumentDateLowerBound.GetValueOrDefault());
                }
                if (filter.DocumentDateUpperBound.Assigned())
                {
                    // Converted dates carry no time, so an upper bound at midnight of a day still
                    // admits that day's rows.
                    AppendWhereSql("(FIILI_MH_TARIHI IS NOT NULL AND FIILI_MH_TARIHI <> '00.00.0000' AND CAST(SUBSTRING(FIILI_MH_TARIHI,4,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,1,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,7,4) AS DATETIME) <= :documentDateUP)");
                    AddParameter("documentDateUP", filter.DocumentDateUpperBound.GetValueOrDefault());
                }
                // Always added, so rows with a NULL date text never appear; '00.00.0000' rows
                // still do when no date bound is set, and their NULL BELGE_TARIHI sorts first
                // under the ascending order.
                AppendWhereSql("(FIILI_MH_TARIHI IS NOT NULL)");

                // Create order.
                AppendOrderSql("BELGE_TARIHI");

                // Create query for selecting.
                var qResult = Query(persister);

                // Execute selection query.
                listData = qResult.List();
            }
            return listData;
        }
        /// <summary>
        /// Uses the same filters and order as GetWaybillData but without DISTINCT, returning one
        /// row per delivered material with its quantity, unit and SAS_NO instead of the total
        /// weight.
        /// </summary>
        public IList GetWaybillDetailedData(RIWaybill filter, Nullable<Int32> top = null)
        {
            IList listData;
            using (NPersister persister = new NPersister())
            {
                Top(top);

                Sql("SELECT BAYI_ADI, BAYI_KODU, IRSALIYE_NO, TESLIMAT_NO, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI," +
                    " FIILI_MH_TARIHI, CAST(TESLIMAT_MIKTARI AS FLOAT) TESLIMAT_MIKTARI," +
                    " CASE WHEN FIILI_MH_TARIHI <> '00.00.0000' THEN CAST(SUBSTRING(FIILI_MH_TARIHI,4,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,1,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,7,4) AS DATETIME) END BELGE_TARIHI," +
                    " MALZEME_KODU, MALZEME_ADI, OLCU_BIRIMI, SAS_NO" +
                    "  FROM BELRORA_RAPOR_IRSALIYE_SEVK WITH(NOLOCK) ");

                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("BAYI_KODU = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("BAYI_KODU = :customerCode");
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }
                if (filter.DeliveryCustomerName.Assigned())
                {
                    AppendWhereSql("TESLIM_ALAN_ADI LIKE :deliveryCustomerCode");
                    AddParameter("deliveryCustomerCode", "%" + filter.DeliveryCustomerName + "%");
                }
                if (filter.InvoiceNo.Assigned())
                {
                    AppendWhereSql("SAS_NO LIKE :invoiceNo");
                    AddParameter("invoiceNo", "%" + filter.InvoiceNo + "%");
                }
                if (filter.StatusDescription.Assigned())
                {
                    AppendWhereSql("ACIKLAMA LIKE :statusDescription");
                    AddParameter("statusDescription", "%" + filter.StatusDescription + "%");
                }
                if (filter.DocumentDateLowerBound.Assigned())
                {
                    AppendWhereSql("(FIILI_MH_TARIHI IS NOT NULL AND FIILI_MH_TARIHI <> '00.00.0000' AND CAST(SUBSTRING(FIILI_MH_TARIHI,4,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,1,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,7,4) AS DATETIME) >= :documentDateLB)");
                    AddParameter("documentDateLB", filter.DocumentDateLowerBound.GetValueOrDefault());
                }
                if (filter.DocumentDateUpperBound.Assigned())
                {
                    AppendWhereSql("(FIILI_MH_TARIHI IS NOT NULL AND FIILI_MH_TARIHI <> '00.00.0000' AND CAST(SUBSTRING(FIILI_MH_TARIHI,4,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,1,2)+'.'+SUBSTRING(FIILI_MH_TARIHI,7,4) AS DATETIME) <= :documentDateUP)");
                    AddParameter("documentDateUP", filter.DocumentDateUpperBound.GetValueOrDefault());
                }
                AppendWhereSql("(FIILI_MH_TARIHI IS NOT NULL)");

                // Create order.
                AppendOrderSql("BELGE_TARIHI");

                // Create query for selecting.
                var qResult = Query(persister);

                // Execute selection query.
                listData = qResult.List();
            }
            return listData;
        }

        /// <summary>
        /// Returns the first BELRORA_WaybillDetailEntity whose DeliveryNo matches, adding the
        /// dealer code condition for external users, or null when nothing matches. The HQL has no
        /// ORDER BY, so with several matches which one comes first is not fixed.
        /// </summary>
        public static BELRORA_WaybillDetailEntity GetWaybill(string waybillNo)
        {
            //Query sorgusu
            var parameters = new Hashtable();
            var query = "from BELRORA_WaybillDetailEntity where DeliveryNo = :deliveryNo";
            parameters["deliveryNo"] = waybillNo;
            if (LogonDetail.Current.Node.IsExternal.Value)
            {
                query += " and DealerCode = :dealerCode";
                parameters["dealerCode"] = LogonDetail.Current.Node.Customer.ExternalRef;
            }
            var listGrid = CRMCommonDAO.PageOf<BELRORA_WaybillDetailEntity>(query, parameters, 1, 1).PageOfResults.ToList();

            if (listGrid.Assigned() && listGrid.Count > 0)
            {
                return listGrid.First();
            }
            return null;
        }

        /// <summary>
        /// Returns the item rows for the delivery number; it does not call Top, and external users
        /// are further limited to their own BAYI_KODU.
        /// </summary>
        public IList GetWaybillItem(string waybillNo)
        {
            IList listData;
            using (NPersister persister = new NPersister())
            {
                Sql("SELECT * FROM BELRORA_IRSALIYE_DETAY IRSALIYE WITH(NOLOCK)");

                AppendWhereSql("TESLIMAT_NO = :waybillNo");
                AddParameter("waybillNo", waybillNo);

                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("BAYI_KODU = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }

                // Create query for selecting.
                var qResult = Query(persister);

                // Execute selection query.
                listData = qResult.List();
            }
            return listData;
        }

        /// <summary>
        /// Runs the named query WSP_NAKLIYEBILGILERI with the delivery number as TeslimatSorgu and
        /// returns its first row; with no rows a newly constructed empty entity comes back rather
        /// than null, unlike GetWaybill.
        /// </summary>
        public static BELRORA_WaybillTransportEntity GetWaybillTransport(string waybillNo)
        {
            var model = new BELRORA_WaybillTransportEntity();

            IList<BELRORA_WaybillTransportEntity> listData = null;
            using (NPersister persister = new NPersister())
            {
                listData = persister.GetNamedQuery("WSP_NAKLIYEBILGILERI").
                    SetString("TeslimatSorgu", waybillNo).
                    List<BELRORA_WaybillTransportEntity>();

                persister.Commit();
            }

            if (listData.Count() <= 0)
            {
                return model;
            }

            return listData.First();
        }
    }
}
