/*
 * Builds and runs the project report query over BELRORA_SOZLESME through the WReportBaseDAO
 * builder. Each filter field that is set adds one AND-ed condition with its own named parameter.
 * Party scope comes from the filter or, for users in one named party group, from the parties the
 * logged-on party owns in ALLOWEDPARTIES. Rows come back ordered by start date, latest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorlevel.Framework.Persister;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using System.Collections;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Configurator;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WProjectReportDAO : WReportBaseDAO
    {
        public IList GetProjectData(RIProject filter, int? top = null)
        {
            using (var persister = new NPersister())
            {
                Top(top);
                Sql("SELECT * FROM BELRORA_SOZLESME VISIT WITH(NOLOCK)");
                // The current user's group names, checked only when the filter names no party.
                List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                if (filter.PartyId.Assigned())
                {
                    AppendWhereSql("PARTYID = :partyId");
                    AddParameter("partyId", filter.PartyId.GetValueOrDefault());
                }
                else if(partyGroupList.Contains("Satış Bölge Müdürü"))
                {
                    AppendWhereSql("PARTYID IN (SELECT PARTYID FROM ALLOWEDPARTIES WHERE OWNERID = :partyId)");
                    AddParameter("partyId", LogonDetail.Current.PartyId);
                }

                // A node id of 0 or below counts as unset and adds no region condition.
                if (filter.NodeId.Assigned() && filter.NodeId>0)
                {
                    AppendWhereSql("BOLGEID = :nodeId");
                    AddParameter("nodeId", filter.NodeId.GetValueOrDefault());
                }
                if (filter.ResellerId.Assigned())
                {
                    AppendWhereSql("RESELLERID = :resellerId");
                    AddParameter("resellerId", filter.ResellerId.GetValueOrDefault());
                }
                if (filter.SubResellerId.Assigned())
                {
                    AppendWhereSql("SUBRESELLERID = :subResellerId");
                    AddParameter("subResellerId", filter.SubResellerId.GetValueOrDefault());
                }
                if (filter.MasterProjectId.Assigned())
                {
                    AppendWhereSql("MASTERPROJECTID = :masterProjectId");
                    AddParameter("masterProjectId", filter.MasterProjectId.GetValueOrDefault());
                }
                // The byte field is what gets bound, so the enum's numeric value is sent. For
                // example, type byte 3 adds PROJE_TIPI = 3.
                if (filter.ProjectTypeByte.Assigned())
                {
                    AppendWhereSql("PROJE_TIPI = :projectTypeId");
                    AddParameter("projectTypeId", filter.ProjectTypeByte.GetValueOrDefault());
                }
                if (filter.ProjectStatusByte.Assigned())
                {
                    AppendWhereSql("STATUSID = :projectStatusId");
                    AddParameter("projectStatusId", filter.ProjectStatusByte.GetValueOrDefault());
                }
                // The parameter text is converted with style 104 (dd.mm.yyyy), so WriteDate's
                // output must parse in that format, or SQL Server rejects or misreads it.
                if (filter.StartDateLowerBound.Assigned())
                {
                    AppendWhereSql("BASLANGIC_TARIHI >= CONVERT(DATE, :startDateLower, 104)");
                    AddParameter("startDateLower", filter.StartDateLowerBound.WriteDate());
                }
                if (filter.StartDateUpperBound.Assigned())
                {
                    AppendWhereSql("BASLANGIC_TARIHI <= CONVERT(DATE, :startDateUpper, 104)");
                    AddParameter("startDateUpper", filter.StartDateUpperBound.WriteDate());
                }
                if (filter.EndDateLowerBound.Assigned())
                {
                    AppendWhereSql("BITIS_TARIHI >= CONVERT(DATE, :endDateLower, 104)");
                    AddParameter("endDateLower", filter.EndDateLowerBound.WriteDate());
                }
                if (filter.EndDateUpperBound.Assigned())
                {
                    AppendWhereSql("BITIS_TARIHI <= CONVERT(DATE, :endDateUpper, 104)");
                    AddParameter("endDateUpper", filter.EndDateUpperBound.WriteDate());
                }
                // Query adds DESC, so rows run from the latest start date to the earliest;
                // QueryAsc would reverse that order.
                AppendOrderSql("BASLANGIC_TARIHI");

                // Each parameter name is added once per call, as the builder's Dictionary.Add
                // requires, and Query resets the builder afterwards.
                return Query(persister).List();
            }
        }

        
    }
}
