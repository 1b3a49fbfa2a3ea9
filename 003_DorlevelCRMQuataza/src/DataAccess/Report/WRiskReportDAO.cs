/*
 * Serves the risk report: GetRiskData lists per-customer risk figures from
 * BELRORA_RAPOR_RISK_ZF075, and CalculateTotalRisk sums total risk over the customers the
 * logged-on user's party group covers. Both convert text amounts to FLOAT inside SQL. GetRiskData
 * uses the inherited query builder with external-dealer scoping, while the static
 * CalculateTotalRisk runs its own command through a data adapter and returns any failure as an
 * empty string.
 */
using System;
using System.Data;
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
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using System.Linq;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Database.Provider;
using Dorlevel.CRM.Quataza.Configurator;



namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WRiskReportDAO : WReportBaseDAO
    {
        public IList GetRiskData(RIRisk filter, Nullable<Int32> top = null)
        {
            IList listData;
            using (NPersister persister = new NPersister())
            {
                Top(top);

                // Each REPLACE pair removes dots first and then turns the comma into a dot, so
                // '1.234,56' becomes '1234.56' and casts to 1234.56; swapped, the decimal mark
                // would be stripped too. KREDI_LIMITI is KULLANILABILIRLIK plus TEMINATLAR, and
                // AKTIF_RISK is that limit minus TOPLAM_RISK and ODEME_TUTARI (shown as
                // ACIK_SIPARIS), e.g. 1000 + 500 - 800 - 200 = 500; a NULL term makes the result
                // NULL.
                Sql("SELECT CARI_ISIM, CARI_KOD, CAST(REPLACE(REPLACE(TOPLAM_RISK,'.',''),',','.') AS FLOAT) TOPLAM_RISK, " +
                    " CAST(REPLACE(REPLACE(KULLANILABILIRLIK,'.',''),',','.') AS FLOAT) KULLANILABILIRLIK, " +
                    " CAST(REPLACE(REPLACE(KENDI_CEKI,'.',''),',','.') AS FLOAT) KENDI_CEKI, " +
                    " CAST(REPLACE(REPLACE(CIROLU_CEKI,'.',''),',','.') AS FLOAT) CIROLU_CEKI, " +
                    " CAST(REPLACE(REPLACE(ACIK_HESABI,'.',''),',','.') AS FLOAT) ACIK_HESABI, " +
                    " CAST(REPLACE(REPLACE(TEMINATLAR,'.',''),',','.') AS FLOAT) TEMINATLAR, " +
                    " CAST(REPLACE(REPLACE(KULLANILABILIRLIK,'.',''),',','.') AS FLOAT) + CAST(REPLACE(REPLACE(TEMINATLAR,'.',''),',','.') AS FLOAT) KREDI_LIMITI, " +
                    " CAST(REPLACE(REPLACE(ODEME_TUTARI,'.',''),',','.') AS FLOAT) ACIK_SIPARIS, " +
                    " CAST(REPLACE(REPLACE(KULLANILABILIRLIK,'.',''),',','.') AS FLOAT) + CAST(REPLACE(REPLACE(TEMINATLAR,'.',''),',','.') AS FLOAT) - CAST(REPLACE(REPLACE(TOPLAM_RISK,'.',''),',','.') AS FLOAT) - CAST(REPLACE(REPLACE(ODEME_TUTARI,'.',''),',','.') AS FLOAT) AKTIF_RISK " +
                    " FROM BELRORA_RAPOR_RISK_ZF075 WITH(NOLOCK) ");

                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("CARI_KOD = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("CARI_KOD = :customerCode");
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
        /// A sales representative sums risk over customers whose PLASIYER_KODU equals the user's
        /// party external reference, a regional sales manager over customers whose node's PARENTID
        /// is the user's node. The WHERE on the outer-joined table drops unmatched rows, so those
        /// joins act as inner joins.
        /// </summary>
        public static string CalculateTotalRisk()
        {
            using (NPersister persister = new NPersister())
            {
                using (NDbDataAdapter dataAdapter = persister.CreateDbDataAdapter())
                {
                    try
                    {
                        List<string> strPartyGroupList = AccessConfigurator.GetStrPartyGroupList();

                        DataTable dtLoadTable = new DataTable();

                        string ssql = "";

                        if (strPartyGroupList.Contains("Satış Temsilcisi"))
                        {
                            ssql = "SELECT SUM(CAST(REPLACE(REPLACE(Z.TOPLAM_RISK,'.',''),',','.') AS FLOAT)) TOPLAM_RISK " +
                                " FROM BELRORA_RAPOR_RISK_ZF075 Z  WITH(NOLOCK) " +
                                " LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK) ON (Z.CARI_KOD = C.EXTERNALREF) " +
                                " LEFT OUTER JOIN BELRORA_CUSTOMEREXT CE  WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) " +
                                " WHERE CE.PLASIYER_KODU = " + NDbUtil.GetParam("PLACODE");
                            dataAdapter.SelectCommand.AddParameter("PLACODE", WLogonDetail.Current.PartyExternalRef, DbType.String);

                        }
                        // When both group names are present this query replaces the text built
                        // above, while the PLACODE parameter stays on the command; with neither
                        // name, ssql stays empty.
                        if (strPartyGroupList.Contains("Satış Bölge Müdürü"))
                        {
                            ssql = "SELECT SUM(CAST(REPLACE(REPLACE(Z.TOPLAM_RISK,'.',''),',','.') AS FLOAT)) TOPLAM_RISK " +
                                " FROM BELRORA_RAPOR_RISK_ZF075 Z  WITH(NOLOCK) " +
                                " LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK) ON (Z.CARI_KOD = C.EXTERNALREF) " +
                                " LEFT OUTER JOIN NODE N  WITH(NOLOCK) ON (C.CUSTOMERID = N.CUSTOMERID) " +
                                " WHERE N.PARENTID=" + NDbUtil.GetParam("NODEID");
                            dataAdapter.SelectCommand.AddParameter("NODEID", WLogonDetail.Current.NodeId, DbType.String);
                        }

                        dataAdapter.SelectCommand.CommandText = ssql;
                        dtLoadTable = dataAdapter.LoadTable(false);


                        string sTotalRisk = string.Empty;

                        // SUM yields one row, so the loop keeps its value; a SUM over no matching
                        // rows is NULL, whose DBNull ToString is an empty string.
                        foreach (DataRow dr in dtLoadTable.Rows)
                        {
                            sTotalRisk = dr["TOPLAM_RISK"].ToString();
                        }

                        return sTotalRisk;
                    }
                    catch
                    {
                        // Errors from the group lookup, the query or the load also come back as an
                        // empty string, the same as no data.
                        return string.Empty;
                    }
                }
            }
        }
    }
}
