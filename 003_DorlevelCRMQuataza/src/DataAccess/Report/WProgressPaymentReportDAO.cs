/*
 * Reads the two bonus report tables, BELRORA_RAPOR_PRIM1 and BELRORA_RAPOR_PRIM2, through two
 * methods that differ only in the table name. Each builds its query with the inherited Top, Sql,
 * AppendWhereSql and AddParameter calls, turns it into a query with Query on its own persister,
 * and reads the list before that persister is disposed.
 */
using System;
using System.Collections;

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
    public class WProgressPaymentReportDAO : WReportBaseDAO
    {
        /// <summary>
        /// Returns BELRORA_RAPOR_PRIM1 rows, optionally limited by top.
        /// </summary>
        public IList GetBonusData(RIProgressPayment filter, Nullable<Int32> top = null)
        {
            IList listData;
            using (NPersister persister = new NPersister())
            {
                Top(top);

                Sql("SELECT * FROM BELRORA_RAPOR_PRIM1 WITH(NOLOCK) ");

                // An external node forces the KOD filter to the logged-on customer's external
                // reference and ignores filter.CustomerId, so such a user's rows are always
                // limited to that code.
                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("KOD = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    // Internal users get the KOD filter only when CustomerId is set, after mapping
                    // the id to its external code; otherwise no WHERE clause is added.
                    AppendWhereSql("KOD = :customerCode");
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }

                // Create query for selecting.
                var qResult = Query(persister);

                // Execute selection query.
                listData = qResult.List();
            }
            return listData;
        }
        /// <summary>
        /// Same scoping rules as GetBonusData, against BELRORA_RAPOR_PRIM2.
        /// </summary>
        public IList GetBonus2Data(RIProgressPayment filter, Nullable<Int32> top = null)
        {
            IList listData;
            using (NPersister persister = new NPersister())
            {
                Top(top);

                // The KOD scoping below repeats GetBonusData, so a change to one has to be made in
                // the other as well.
                Sql("SELECT * FROM BELRORA_RAPOR_PRIM2 WITH(NOLOCK) ");

                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("KOD = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("KOD = :customerCode");
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }

                // Create query for selecting.
                var qResult = Query(persister);

                // Execute selection query.
                listData = qResult.List();
            }
            return listData;
        }
    }
}
