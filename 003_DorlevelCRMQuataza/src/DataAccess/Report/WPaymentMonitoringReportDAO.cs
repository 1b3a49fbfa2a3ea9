/*
 * Reads payment monitoring rows and their per-order details from the BELRORA_PAYMENT_MONITOR
 * tables. Both methods build SQL through the builder inherited from WReportBaseDAO. Both restrict
 * to PACKET 'GET' and return the raw rows from Query.
 */
using System.Collections.Generic;
using System.Collections;

using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Query.NHql.Parse;
using Dorlevel.Framework.Persister.Database.Provider;

using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Main.Report.Parameters;

using Dorlevel.Framework.Utils.Extensions;
using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.Criterion;
using NHM = NHibernate.Mapping;

using Dorlevel.CRM.Lib;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WPaymentMonitoringReportDAO : WReportBaseDAO
    {
        public IList GetPaymentMonitoringData(Model.RIProgressMonitoring filter, int? top = null)
        {
            IList records = null;

            using (NPersister persist = new NPersister())
            {
                Top(top);
                Sql(@"SELECT * FROM BELRORA_PAYMENT_MONITOR WITH(NOLOCK) ");

                AppendWhereSql("PACKET = :packet");
                AddParameter("packet", "GET");
                // External nodes see only their own customer; internal users are filtered only
                // when a customer was picked.
                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("CARIKOD = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("CARIKOD = :custCode");
                    AddParameter("custCode", WCustomerDAO.GetExternalRef((filter.CustomerId.GetValueOrDefault())));
                }
                if (filter.DocumentDateLowerBound.Assigned())
                {
                    // The lower bound is inclusive from midnight of that day, and the WriteDate
                    // output is parsed with style 104, dd.mm.yyyy.
                    AppendWhereSql("OPERATIONDATE >= CONVERT(DATE, '" + filter.DocumentDateLowerBound.WriteDate() + "', 104)");
                }

                if (filter.DocumentDateUpperBound.Assigned())
                {
                    // The upper bound is moved to midnight of the next day and compared with <, so
                    // the whole chosen day counts. For a bound of day D, an operation at 23:59 on
                    // D is kept.
                    AppendWhereSql("OPERATIONDATE < DATEADD(DAY, 1, CONVERT(DATE, '" + filter.DocumentDateUpperBound.WriteDate() + "', 104))");
                }
                // Bank must not be null, since Code is read directly. A Code of 0 or less means no
                // bank filter.
                if (filter.Bank.Code > 0)
                {
                    AppendWhereSql("BANKID = :bankId");
                    AddParameter("bankId", filter.Bank.Code);
                }
                if (filter.OnlyActualPayments)
                {
                    AppendWhereSql("ISPAID = :isPaid");
                    AddParameter("isPaid", "1");
                }

                AppendOrderSql("ID");

                records = Query(persist).List();
            }

            return records;
        }

        public IList GetPaymentInfo(string id)
        {
            using (NPersister persist = new NPersister())
            {
                Sql(@"SELECT * FROM BELRORA_PAYMENT_MONITOR_INFO WITH(NOLOCK) ");
                AppendWhereSql("PACKET = :packet");
                AddParameter("packet", "GET");
                // Returns the detail rows for one bank order id.
                AppendWhereSql("BANKORDERID = :bankOrderId");
                AddParameter("bankOrderId", id);

                return Query(persist).List();
            }
        }
    }
}
