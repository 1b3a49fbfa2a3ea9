/*
 * Reads customer account data for the transaction reports. GetCustomerTransactionData and
 * GetBA_BSData assemble SQL through the builder inherited from WReportBaseDAO and return raw rows.
 * Those rows are restricted either to the logged-in external customer or to a chosen customer. The
 * two GetCustomerTransactionFormData overloads run one fixed SQL statement through a data adapter,
 * selecting the reconciliation rows dated at the customer's latest movement up to the end of last
 * month. They map those rows into BELRORA_CustomerTransactionFormEntity objects, returning either
 * a single object or a list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

using Dorlevel.Framework.Persister;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Main.Report.Parameters;

using Dorlevel.Framework.Utils.Extensions;
using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.Criterion;
using NHM = NHibernate.Mapping;

using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Persister.Database.Provider;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WCustomerTransactionReportDAO : WReportBaseDAO
    {
        public IList GetCustomerTransactionData(Model.RICustomerTransaction reportInput, int? top = null)
        {
            IList records = null;

            using (NPersister persist = new NPersister())
            {
                Top(top);
                Sql(@"SELECT * FROM BELRORA_RAPOR_CARI_HAREKET CH WITH(NOLOCK) ");
                // External nodes are pinned to their own customer code; a chosen CustomerId is
                // used only for internal users.
                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("CH.CARI_KOD = :dealerCode"); AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (reportInput.CustomerId.Assigned())
                {
                    AppendWhereSql("CH.CARI_KOD = :customerCode"); AddParameter("customerCode", WCustomerDAO.GetExternalRef((Int32)reportInput.CustomerId));
                }
                if (reportInput.DocumentDateLowerBound.Assigned())
                {
                    // TARIHI is stored as text, and style 104 parses it as dd.mm.yyyy. The bound
                    // written by WriteDate is converted the same way, so it has to come out in
                    // that form. Both bounds compare whole days and are inclusive.
                    AppendWhereSql("CONVERT(DATE, CH.TARIHI, 104)  >= CONVERT(DATE, '" + reportInput.DocumentDateLowerBound.WriteDate() + "', 104)");
                }
                if (reportInput.DocumentDateUpperBound.Assigned())
                {
                    AppendWhereSql("CONVERT(DATE, CH.TARIHI, 104)  <= CONVERT(DATE, '" + reportInput.DocumentDateUpperBound.WriteDate() + "', 104)");
                }

                // Rows are sorted by the parsed date rather than the raw text, which in dd.mm.yyyy
                // form would order by day first.
                AppendOrderSql("CONVERT(DATE, CH.TARIHI, 104)");
                records = QueryAsc(persist).List();
            }

            return records;
        }

        public IList GetBA_BSData(Model.RICustomerTransaction reportInput, int? top = null)
        {
            IList records = null;

            using (NPersister persist = new NPersister())
            {
                Top(top);
                Sql(@"SELECT * FROM BELRORA_AYLIKBA WITH(NOLOCK) ");
                // Only the customer restriction applies to the monthly table.
                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("CARI_KODU = :dealerCode"); AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (reportInput.CustomerId.Assigned())
                {
                    AppendWhereSql("CARI_KODU = :customerCode"); AddParameter("customerCode", WCustomerDAO.GetExternalRef((Int32)reportInput.CustomerId));
                }
               
                records = Query(persist).List();
            }

            return records;
        }

        public BELRORA_CustomerTransactionFormEntity GetCustomerTransactionFormData(Model.RICustomerTransactionForm model)
        {
            using (NPersister persist = new NPersister())
            {
                using (NDbDataAdapter dbDa = persist.CreateDbDataAdapter())
                {
                    DataTable dt = new DataTable();
                    string query = "";

                    // The subquery finds the customer's latest TARIHI in
                    // BELRORA_RAPOR_CARIHAREKET_ZF067 that falls no later than the last day of the
                    // previous month. That day is the first of this month, built with DATEADD and
                    // DATEDIFF, minus one day. The outer query returns the BELRORA_CARIMUTABAKAT
                    // rows on that date. Empty TARIHI values are excluded, and SUBSTRING reorders
                    // dd.mm.yyyy text into mm.dd.yyyy before the DATETIME cast.
                    query = @"SELECT * FROM BELRORA_CARIMUTABAKAT H WITH(NOLOCK)  
                            WHERE H.CARI_KOD = " + NDbUtil.GetParam("EXTREF") + @" AND H.TARIHI <> '' AND CAST(SUBSTRING(H.TARIHI,4,2)+'.'+SUBSTRING(H.TARIHI,1,2)+'.'+SUBSTRING(H.TARIHI,7,4) AS DATETIME) = (
                            SELECT MAX(CAST(SUBSTRING(H.TARIHI,4,2)+'.'+SUBSTRING(H.TARIHI,1,2)+'.'+SUBSTRING(H.TARIHI,7,4) AS DATETIME))
                           FROM BELRORA_RAPOR_CARIHAREKET_ZF067 H WITH(NOLOCK) 
                           WHERE CARI_KOD =" + NDbUtil.GetParam("EXTREF") + @" AND H.TARIHI <> '' AND CAST(SUBSTRING(H.TARIHI,4,2)+'.'+SUBSTRING(H.TARIHI,1,2)+'.'+SUBSTRING(H.TARIHI,7,4) AS DATETIME)      
                           <= ( DATEADD(d,-1,DATEADD(mm, DATEDIFF(m,0,GETDATE()),0))))";

                    // A missing CustomerId reaches GetExternalRef as 0.
                    dbDa.SelectCommand.AddParameter("EXTREF", WCustomerDAO.GetExternalRef(model.CustomerId.GetValueOrDefault()), DbType.String);
                    dbDa.SelectCommand.CommandText = query;
                    dt = dbDa.LoadTable();

                    BELRORA_CustomerTransactionFormEntity co = null;

                    // Each pass builds a fresh entity, so the object returned is built from the
                    // last row. It stays null when no row matches.
                    foreach (DataRow row in dt.Rows)
                    {
                        co = new BELRORA_CustomerTransactionFormEntity();
                        // The balances always come from the last row, whichever row the loop is
                        // on.
                        int rowCount = dt.Rows.Count - 1;
                        double debtBalanceAmount = Convert.ToDouble(dt.Rows[rowCount]["BORC_BAKIYE"]);
                        double creditBalanceAmount = Convert.ToDouble(dt.Rows[rowCount]["ALACAK_BAKIYE"]);
                        string debitCredidBalance = "BORÇ";

                        // A positive credit balance replaces the debt figure and is labelled
                        // 'ALACAK'; otherwise the debt balance is shown as 'BORÇ'. For example,
                        // debt 0 and credit 250 give DebtBalance '250' and PosBalance 'ALACAK'.
                        if (creditBalanceAmount > 0)
                        {
                            debtBalanceAmount = creditBalanceAmount;
                            debitCredidBalance = "ALACAK";
                        }

                        co.DateOfTra = row["TARIHI"].ToString();
                        co.DealerCode = row["CARI_KOD"].ToString();
                        co.CustomerName = row["MUSTERI_ADI"].ToString();
                        co.DebtBalance = debtBalanceAmount.ToString();
                        co.PosBalance = debitCredidBalance.ToString();
                        co.DealerAddress = row["CARI_ADRES"].ToString();
                        co.CityName = row["SEHIRADI"].ToString();
                        co.Fax = row["FAX"].ToString();
                    }

                    return co;
                }
            }
        }

        /// <summary>
        /// Runs the same query as the overload above, but every matching row becomes its own entity
        /// and both balances stay as raw column text.
        /// </summary>
        public IList GetCustomerTransactionFormData(Model.RICustomerTransactionForm model, int? top = null)
        {
            using (NPersister persist = new NPersister())
            {
                using (NDbDataAdapter dbDa = persist.CreateDbDataAdapter())
                {
                    DataTable dt = new DataTable();
                    string query = "";

                    query = @"SELECT * FROM BELRORA_CARIMUTABAKAT H WITH(NOLOCK)  
                            WHERE H.CARI_KOD = " + NDbUtil.GetParam("EXTREF") + @" AND H.TARIHI <> '' AND CAST(SUBSTRING(H.TARIHI,4,2)+'.'+SUBSTRING(H.TARIHI,1,2)+'.'+SUBSTRING(H.TARIHI,7,4) AS DATETIME) = (
                            SELECT MAX(CAST(SUBSTRING(H.TARIHI,4,2)+'.'+SUBSTRING(H.TARIHI,1,2)+'.'+SUBSTRING(H.TARIHI,7,4) AS DATETIME))
                           FROM BELRORA_RAPOR_CARIHAREKET_ZF067 H WITH(NOLOCK) 
                           WHERE CARI_KOD =" + NDbUtil.GetParam("EXTREF") + @" AND H.TARIHI <> '' AND CAST(SUBSTRING(H.TARIHI,4,2)+'.'+SUBSTRING(H.TARIHI,1,2)+'.'+SUBSTRING(H.TARIHI,7,4) AS DATETIME)      
                           <= ( DATEADD(d,-1,DATEADD(mm, DATEDIFF(m,0,GETDATE()),0))))";

                    dbDa.SelectCommand.AddParameter("EXTREF", WCustomerDAO.GetExternalRef(model.CustomerId.GetValueOrDefault()), DbType.String);
                    

                    dbDa.SelectCommand.CommandText = query;

                    dt = dbDa.LoadTable();
                    var list = new List<BELRORA_CustomerTransactionFormEntity>();
                    var co = new BELRORA_CustomerTransactionFormEntity();

                    // No rows give an empty list, not null.
                    foreach (DataRow row in dt.Rows)
                    {
                        co = new BELRORA_CustomerTransactionFormEntity();
                        co.DateOfTra = row["TARIHI"].ToString();
                        co.DealerCode = row["CARI_KOD"].ToString();
                        co.CustomerName = row["MUSTERI_ADI"].ToString();
                        co.DebtBalance = row["BORC_BAKIYE"].ToString();
                        co.PosBalance = row["ALACAK_BAKIYE"].ToString();
                        co.DealerAddress = row["CARI_ADRES"].ToString();
                        co.CityName = row["SEHIRADI"].ToString();
                        co.Fax = row["FAX"].ToString();
                        list.Add(co);
                    }
                    return list;
                }
            }
        }
    }
}
