/*
 * Reads the year-over-year comparison rows for the dealer sales report and adds a growth ratio per
 * category and for the total. Dealer scoping follows the other report DAOs: external users see
 * only their own CARI_KOD, internal users optionally one chosen customer, otherwise every row.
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
    public class WDealerSaleReportDAO : WReportBaseDAO
    {
        public IList GetSalesData(RIDealerSale filter, Nullable<Int32> top = null)
        {
            IList listData;
            using (NPersister persister = new NPersister())
            {
                Top(top);
                
                // Each ratio is this year over last year minus one, e.g. 150 over 100 gives 1.5 -
                // 1 = 0.5 when the columns hold non-integer values. NULLIF turns a zero last-year
                // value into NULL so the division yields NULL instead of failing, and COALESCE
                // maps any NULL to 0, so a zero or NULL on either side ends as -1.
                Sql("SELECT *," +
                    "   COALESCE(KUMULE_BU_YIL_AB / NULLIF(KUMULE_GECEN_YIL_AB,0), 0) - 1 KUMULE_ORAN_AB," +
                    "   COALESCE(KUMULE_BU_YIL_C / NULLIF(KUMULE_GECEN_YIL_C,0), 0) - 1 KUMULE_ORAN_C," +
                    "   COALESCE(KUMULE_BU_YIL_D / NULLIF(KUMULE_GECEN_YIL_D,0), 0) - 1 KUMULE_ORAN_D," +
                    "   COALESCE(KUMULE_BU_YIL_E / NULLIF(KUMULE_GECEN_YIL_E,0), 0) - 1 KUMULE_ORAN_E," +
                    "   COALESCE(KUMULE_BU_YIL_F / NULLIF(KUMULE_GECEN_YIL_F,0), 0) - 1 KUMULE_ORAN_F," +
                    "   COALESCE(BU_YIL_TOPLAM / NULLIF(GECEN_YIL_TOPLAM,0), 0) - 1 KUMULE_ORAN_TOPLAM " +
                    "   FROM BELRORA_RAPOR_KARSILASTIRMA WITH(NOLOCK) ");

                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("CARI_KOD = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("CARI_KOD = :customerCode");
                    // The customer id is mapped to its external code because CARI_KOD holds that
                    // code rather than the internal id.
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
