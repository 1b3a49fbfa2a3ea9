/*
 * Lists visits from BELRORA_VISITS for the visit report, ordered by start date, with one optional
 * condition per set field of RIVisit. Unlike the other report DAOs it has no external-node branch:
 * party scoping comes from an explicit PartyId or, failing that, from the user's party group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Main;
using Dorlevel.CRM.Common;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Entity;
using NHibernate.Transform;
using Dorlevel.Framework.Common;
using Dorlevel.Framework.Criterion;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Utils.ObjectUtils;
using Dorlevel.Framework.Utils;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using System.Linq;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Database.Provider;
using Dorlevel.CRM.Quataza.Configurator;



namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WVisitReportDAO : WReportBaseDAO
    {
        public IList GetVisitData(RIVisit filter, Nullable<Int32> top = null)
        {
            IList listData;
            using (NPersister persister = new NPersister())
            {
                Top(top);

                Sql("SELECT * FROM BELRORA_VISITS VISIT WITH(NOLOCK)");

                var strPartyGroupList = AccessConfigurator.GetStrPartyGroupList();

                // An explicit PartyId wins; only without one is a regional sales manager limited
                // to visits inserted by parties that ALLOWEDPARTIES lists with the current party
                // as owner. Any other user without a PartyId sees visits of all parties.
                if (filter.PartyId.Assigned())
                {
                    AppendWhereSql("INSERTUSERID = :partyId");
                    AddParameter("partyId", filter.PartyId.GetValueOrDefault());
                }
                else if (strPartyGroupList.Contains("Satış Bölge Müdürü"))
                {
                    AppendWhereSql("INSERTUSERID IN (SELECT PARTYID FROM ALLOWEDPARTIES WHERE OWNERID = :partyId)");
                    AddParameter("partyId", LogonDetail.Current.PartyId);
                }
                if (filter.CustomerId.Assigned())
                {
                    // CustomerId is compared with RESELLERID as the internal id, not mapped to an
                    // external code as in the other report DAOs.
                    AppendWhereSql("RESELLERID = :resellerId");
                    AddParameter("resellerId", filter.CustomerId.GetValueOrDefault());
                }
                if (filter.SubResellerId.Assigned())
                {
                    AppendWhereSql("SUBRESELLERID = :subResellerId");
                    AddParameter("subResellerId", filter.SubResellerId.GetValueOrDefault());
                }
                if (filter.ProjectId.Assigned())
                {
                    AppendWhereSql("PROJECTID = :projectId");
                    AddParameter("projectId", filter.ProjectId.GetValueOrDefault());
                }
                if (filter.VisitReasonByte.Assigned())
                {
                    AppendWhereSql("VISITREASONID = :visitReasonId");
                    AddParameter("visitReasonId", filter.VisitReasonByte.GetValueOrDefault());
                }
                if (filter.SEventDefId.Assigned())
                {
                    AppendWhereSql("VISITTYPEID = :visitTypeId");
                    AddParameter("visitTypeId", filter.SEventDefId);
                }
                if (filter.VisitDateLowerBound.Assigned())
                {
                    // CONVERT(DATE, ...) drops the time part, so the lower bound admits the whole
                    // starting day.
                    AppendWhereSql("STARTDATE >= CONVERT(DATE, :visitDateLB)");
                    AddParameter("visitDateLB", filter.VisitDateLowerBound.GetValueOrDefault());
                }
                if (filter.VisitDateUpperBound.Assigned())
                {
                    // The upper bound is cut to its date and one day is added under a strict
                    // less-than, so a bound at 14:30 still admits visits up to the end of that
                    // day.
                    AppendWhereSql("STARTDATE < DATEADD(DAY, 1, CONVERT(DATE, :visitDateUB))");
                    AddParameter("visitDateUB", filter.VisitDateUpperBound.GetValueOrDefault());
                }

                AppendOrderSql("STARTDATE");

                // Create query for selecting.
                var qResult = Query(persister);

                // Execute selection query.
                listData = qResult.List();
            }
            return listData;
        }
    }
}
