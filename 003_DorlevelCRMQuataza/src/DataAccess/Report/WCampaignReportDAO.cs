/*
 * Reads rows of BELRORA_RAPOR_KAMPANYALAR for the campaign report and limits them to one dealer
 * code when one applies. The query is assembled through the inherited Top, Sql, AppendWhereSql and
 * AddParameter calls, then built by Query on a persister that lives only for this call, so the
 * list is read before the persister is disposed.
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
    public class WCampaignReportDAO : WReportBaseDAO
    {
        public IList GetCampaignData(RICampaign reportInput, Nullable<Int32> top = null)
        {
            IList listData;
            using (NPersister persister = new NPersister())
            {
                Top(top);

                Sql("SELECT * FROM BELRORA_RAPOR_KAMPANYALAR WITH(NOLOCK) ");

                // Users on an external node are always limited to their own customer's external
                // reference, and any CustomerId in reportInput is ignored for them.
                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("BAYI_KOD = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (reportInput.CustomerId.Assigned())
                {
                    AppendWhereSql("BAYI_KOD = :customerCode");
                    // The internal id is turned into the external code that BAYI_KOD holds; with
                    // no customer chosen no WHERE clause is added.
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(reportInput.CustomerId.GetValueOrDefault()));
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
