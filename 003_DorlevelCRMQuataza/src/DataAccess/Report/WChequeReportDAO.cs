/*
 * Reads cheque data from BELRORA_CEKSENET for the cheque report. GetChequeData builds its SQL
 * through the query-builder calls inherited from WReportBaseDAO, narrows it to one customer and
 * returns the raw rows. CalculateTotalCheque is static and does not use that builder: it picks a
 * query from the current user's party groups, runs it through a data adapter and returns the
 * summed amount as text.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Database.Provider;

using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Main.Report.Parameters;

using Dorlevel.Framework.Utils.Extensions;
using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.Criterion;
using NHM = NHibernate.Mapping;

using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.Web;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WChequeReportDAO : WReportBaseDAO
    {
        public IList GetChequeData(Model.RICheque reportInput, int? top = null)
        {
            	IList records = null;

            using (NPersister persist = new NPersister())
            {
                Top(top);
                Sql(@"SELECT * FROM BELRORA_CEKSENET WITH(NOLOCK) ");
                // An external node sees only its own customer's rows and ignores
                // reportInput.CustomerId. IsExternal must have a value, because reading Value on
                // an empty nullable throws.
                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("ID_COSTOMER = :dealerCode"); AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (reportInput.CustomerId.Assigned())
                {
                    // Internal users are filtered only when a customer was chosen; the CRM id is
                    // translated to the external code held in ID_COSTOMER. With no customer
                    // chosen, all rows come back.
                    AppendWhereSql("ID_COSTOMER = :customerCode"); AddParameter("customerCode", WCustomerDAO.GetExternalRef((Int32)reportInput.CustomerId));
                }
                records = Query(persist).List();
            }

            return records;
        }

        public static string CalculateTotalCheque()
        {
            using (NPersister persist = new NPersister())
            {
                using (NDbDataAdapter dbDa = persist.CreateDbDataAdapter())
                {
                    try
                    {
                        List<string> groupList = AccessConfigurator.GetStrPartyGroupList();
                        DataTable dt = new DataTable();
                        string query = "";

                        // The query text stays empty unless the user is in one of these two
                        // groups. A user in both groups ends up with the second query.
                        if (groupList.Contains("Satış Temsilcisi"))
                        {
                            // AMOUNT is text with '.' as the thousands separator and ',' as the
                            // decimal mark. '1.234,56' first loses its dots to become '1234,56',
                            // then the comma becomes a point, giving 1234.56 as a float.
                            query = @"SELECT SUM(CAST(REPLACE(REPLACE(Z.AMOUNT,'.',''),',','.') AS FLOAT)) AMOUNT FROM BELRORA_CEKSENET Z WITH(NOLOCK) LEFT OUTER JOIN CUSTOMER C WITH(NOLOCK) ON (Z.ID_COSTOMER = C.EXTERNALREF) LEFT OUTER JOIN BELRORA_CUSTOMEREXT CE WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) WHERE CE.PLASIYER_KODU =" + NDbUtil.GetParam("PLACODE");
                            dbDa.SelectCommand.AddParameter("PLACODE", WLogonDetail.Current.PartyExternalRef, DbType.String);                            
                        }
                        if (groupList.Contains("Satış Bölge Müdürü"))
                        {
                            query = @"SELECT SUM(CAST(REPLACE(REPLACE(Z.AMOUNT,'.',''),',','.') AS FLOAT)) AMOUNT FROM BELRORA_CEKSENET Z  WITH(NOLOCK) LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK) ON (Z.ID_COSTOMER = C.EXTERNALREF) LEFT OUTER JOIN NODE N  WITH(NOLOCK) ON (C.CUSTOMERID = N.CUSTOMERID) WHERE N.PARENTID=" + NDbUtil.GetParam("NODEID");
                            dbDa.SelectCommand.AddParameter("NODEID", WLogonDetail.Current.NodeId, DbType.String);
                        }
                            dbDa.SelectCommand.CommandText = query;
                        dt = dbDa.LoadTable();

                        string totalRef = string.Empty;
                        // SUM with no GROUP BY yields a single row. A NULL sum converts through
                        // DBNull.ToString to an empty string.
                        foreach (DataRow row in dt.Rows)
                        {
                            totalRef = row["AMOUNT"].ToString();
                        }
                        return totalRef;
                    }
                    catch
                    {
                        // Any failure, in reading the groups or in running the query, is swallowed
                        // and returned as an empty string, the same result as an empty total.
                        return string.Empty;
                    }
                }
            }
        }
    }
}
