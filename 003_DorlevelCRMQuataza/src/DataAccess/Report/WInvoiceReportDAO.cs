/*
 * Builds and runs the SQL behind the invoice, open-balance and unpaid-invoice reports, and also
 * serves single-invoice lookups and two header figures. The instance methods open an NPersister,
 * pass the optional row limit to Top and set the base SELECT with Sql. They then add conditions
 * through the inherited AppendWhereSql, AddParameter and AppendOrderSql helpers and return
 * Query(...).List() before the persister is disposed. In the customer-filtered and per-invoice
 * queries, an external logged-in node limits results to its customer's ExternalRef, and any
 * customer chosen in the filter is then ignored. CalculateTotalOpenInvoice and GetReportUpdateDate
 * run raw commands through a data adapter and turn any error into an empty string or today's date.
 */
using Dorlevel.CRM.Lib;
using NHibernate.Linq;
using System.Collections.Generic;
using System;
using System.Linq;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Report.DataAccess;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Report.DataAccess.Model;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Database.Provider;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Utils.Extensions;
using System.Collections;
using System.Data;
using Dorlevel.CRM.Quataza.Web;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WInvoiceReportDAO : WReportBaseDAO
    {
        /// <summary>
        /// Returns distinct invoice header rows from BELRORA_FATURADETAY. Each filter field that is
        /// assigned adds one condition, and the text filters match anywhere inside the column.
        /// </summary>
        public IList GetInvoiceData(RIInvoice filter, int? top = null)
        {
            using (NPersister nPersister = new NPersister())
            {
                Top(top);

                // Amounts are stored as text with dot thousands and a comma decimal. Dots are
                // removed first and commas turned into points second, so '1.234,56' becomes
                // 1234.56; in the other order the decimal point would be lost. When SABIT_VADE is
                // '00.00.0000', VADE is the payment-term days from BELRORA_ODEMEKOSUL (0 if none) plus
                // VADE_TARIHI as an integer, returned as text.
                Sql(@"SELECT DISTINCT BAYI_ADI, BAYI_KODU, YARATMA_TARIHI, FATURA_BELGESI, TESLIM_ALAN_KODU, TESLIM_ALAN_ADI, CAST(REPLACE(REPLACE(GENEL_TOPLAM,'.',''),',','.') AS FLOAT) GENEL_TOPLAM,

   CASE SABIT_VADE WHEN '00.00.0000' THEN CAST(CAST(ISNULL((SELECT VADE FROM BELRORA_ODEMEKOSUL WITH(NOLOCK) 
WHERE ANAHTAR = ODEME_KOSULU),0) AS INT)+CAST(VADE_TARIHI AS INT) AS VARCHAR) ELSE SABIT_VADE END VADE

  FROM BELRORA_FATURADETAY FD");


                // External user or current user filters to see generated invoices.
                if (LogonDetail.Current.Node.IsExternal == true && LogonDetail.Current.Node.IsExternal.Value)
                {
                    // Because of the else-if, an external user is always restricted to their own
                    // dealer code, even when filter.CustomerId names some other customer.
                    this.AppendWhereSql("FD.BAYI_KODU = :dealerCode");
                    this.AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    this.AppendWhereSql("FD.BAYI_KODU = :customerCode");
                    // BAYI_KODU holds the customer's external code, so the internal CustomerId is
                    // first translated through WCustomerDAO.GetExternalRef.
                    this.AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }


                if (filter.DeliveryCustomerName.Assigned())
                {
                    this.AppendWhereSql("FD.TESLIM_ALAN_ADI LIKE :deliveryCustomerCode");
                    // Wrapping the value in % signs gives a contains match, so "ABC" matches a
                    // name such as "XABCY".
                    this.AddParameter("deliveryCustomerCode", "%" + filter.DeliveryCustomerName + "%");
                }

                if (filter.InvoiceNo.Assigned())
                {
                    // Casting to BIGINT and back to text drops leading zeros, so a stored
                    // '0090001234' is searched as '90001234'. A user can therefore type the number
                    // without its padding.
                    this.AppendWhereSql("CAST(CAST(FD.FATURA_BELGESI AS BIGINT) AS VARCHAR) LIKE :invoiceNo");
                    this.AddParameter("invoiceNo", "%" + filter.InvoiceNo + "%");
                }

                if (filter.ProductName.Assigned())
                {
                    this.AppendWhereSql("FD.MALZEME_ADI LIKE :productName");
                    this.AddParameter("productName", "%" + filter.ProductName + "%");
                }

                if (filter.DocumentDateLowerBound.Assigned())
                {
                    // The bound is written into the SQL text and parsed with style 104, which
                    // reads dd.mm.yyyy. Both bounds are inclusive.
                    this.AppendWhereSql("FD.YARATMA_TARIHI >=  CONVERT(DATE, '" + filter.DocumentDateLowerBound.WriteDate() + "', 104)");
                }

                if (filter.DocumentDateUpperBound.Assigned())
                {
                    this.AppendWhereSql("FD.YARATMA_TARIHI <= CONVERT(DATE, '" + filter.DocumentDateUpperBound.WriteDate() + "', 104)");
                }

                // The list is materialised inside the using block, before the persister is
                // disposed.
                return this.Query(nPersister).List();
            }
        }

        /// <summary>
        /// Loads one invoice entity by its document number through HQL, or returns null when
        /// nothing matches.
        /// </summary>
        public static BELRORA_InvoiceDetailEntity GetInvoice(string invoiceNo)
        {
            #region SQL Query
            string sqlQuery = "from BELRORA_InvoiceDetailEntity where InvoiceDocument = :invoiceNo";
            IDictionary parameters = new Hashtable();
            // A null number is sent as an empty string, so the parameter is never null.
            parameters["invoiceNo"] = invoiceNo ?? string.Empty;

            // External user or current user filters to see generated invoices.
            if (LogonDetail.Current.Node.IsExternal == true && LogonDetail.Current.Node.IsExternal.Value)
            {
                // The clause and its parameter are added together. A dealer with a null
                // ExternalRef is compared against an empty string, so they see only rows whose
                // DealerCode is empty.
                sqlQuery += " and DealerCode = :dealerCode";
                parameters["dealerCode"] = LogonDetail.Current.Node.Customer.ExternalRef ?? string.Empty;
            }

            #endregion
            // Requesting page 1 with size 1 fetches at most a single matching row.
            List<BELRORA_InvoiceDetailEntity> list = CRMCommonDAO.PageOf<BELRORA_InvoiceDetailEntity>(sqlQuery, parameters, 1, 1).PageOfResults.ToList();

            if (list.Assigned() && list.Count > 0)
            {
                return list.First();
            }

            return null;
        }

        /// <summary>
        /// Returns one aggregate row: TUTAR is the total open amount and VADE is
        /// SUM(ADAT)/SUM(TUTAR), cast to an integer. For example, amounts 100 and 300 with ADAT
        /// 1000 and 6000 give 7000/400 = 17.5, which the cast truncates to 17.
        /// </summary>
        public IList GetOpenInvoiceData(RIOpenInvoice filter, int? top = null)
        {
            using (NPersister nPersister = new NPersister())
            {
                Top(top);
                Sql(@"SELECT SUM(CAST(REPLACE(REPLACE(TUTAR,'.',''),',','.') AS FLOAT)) TUTAR, 
   CAST(SUM(CAST(REPLACE(REPLACE(ADAT,'.',''),',','.') AS FLOAT))/SUM(CAST(REPLACE(REPLACE(TUTAR,'.',''),',','.') AS FLOAT)) AS INTEGER) VADE
  FROM BELRORA_YASLANDIRMA Y WITH(NOLOCK) ");

                if (LogonDetail.Current.Node.IsExternal == true && LogonDetail.Current.Node.IsExternal.Value)
                {
                    // CARI_KODU is zero-padded to ten characters, so the code '12345' is compared
                    // as '0000012345'.
                    this.AppendWhereSql("Y.CARI_KODU = replicate('0', 10-LEN(:dealerCode)) + :dealerCode");
                    this.AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    this.AppendWhereSql("Y.CARI_KODU = replicate('0', 10-LEN(:customerCode)) + :customerCode");
                    this.AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }

                if (filter.DocumentDateLowerBound.Assigned())
                {
                    // The column is also converted with style 104, so its dd.mm.yyyy text is
                    // compared as a date. Compared as text, the values would order by day first.
                    this.AppendWhereSql("CONVERT(DATE, Y.FATURA_TARIHI, 104) >= CONVERT(DATE, '" + filter.DocumentDateLowerBound.WriteDate() + "', 104)");
                }

                if (filter.DocumentDateUpperBound.Assigned())
                {
                    this.AppendWhereSql("CONVERT(DATE, Y.FATURA_TARIHI, 104) <= CONVERT(DATE, '" + filter.DocumentDateUpperBound.WriteDate() + "', 104)");
                }

                return this.Query(nPersister).List();
            }
        }

        /// <summary>
        /// Lists the individual open items with the bank code and name. The LEFT OUTER JOIN keeps
        /// items that have no matching bank, but then the concatenated BANKA is NULL under SQL
        /// Server's default null concatenation.
        /// </summary>
        public IList GetUnpaidInvoiceData(RIUnpaidInvoice filter, int? top = null)
        {
            using (NPersister nPersister = new NPersister())
            {
                Top(top);
                Sql(@"SELECT CARI_ADI, CARI_KODU, FATURA_TARIHI, ACIKLAMA, VADETARIHI, CAST(REPLACE(REPLACE(TUTAR,'.',''),',','.') AS FLOAT) TUTAR, BANKA + ' ' + BELRORA_BANKALAR.BANKA_ADI AS BANKA
                    FROM BELRORA_YASLANDIRMA  WITH(NOLOCK) LEFT OUTER JOIN BELRORA_BANKALAR  WITH(NOLOCK) ON BANKA = BELRORA_BANKALAR.KOD");

                if (LogonDetail.Current.Node.IsExternal == true && LogonDetail.Current.Node.IsExternal.Value)
                {
                    this.AppendWhereSql("CARI_KODU = replicate('0', 10-LEN(:dealerCode)) + :dealerCode");
                    this.AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    this.AppendWhereSql("CARI_KODU = replicate('0', 10-LEN(:customerCode)) + :customerCode");
                    this.AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }


                if (filter.DocumentDateLowerBound.Assigned())
                {
                    this.AppendWhereSql("CONVERT(DATE, FATURA_TARIHI, 104) >= CONVERT(DATE, '" + filter.DocumentDateLowerBound.WriteDate() + "', 104)");
                }

                if (filter.DocumentDateUpperBound.Assigned())
                {
                    this.AppendWhereSql("CONVERT(DATE, FATURA_TARIHI, 104) <= CONVERT(DATE, '" + filter.DocumentDateUpperBound.WriteDate() + "', 104)");
                }
                // Ordering by the converted date puts the items in calendar order rather than in
                // text order.
                AppendOrderSql("CONVERT(DATE, FATURA_TARIHI, 104)");

                return this.Query(nPersister).List();
            }
        }

        /// <summary>
        /// Returns every detail row of one invoice from BELRORA_FATURA_DETAYBILGILERI.
        /// </summary>
        public IList GetInvoiceItem(string invoiceNo)
        {
            using (NPersister nPersister = new NPersister())
            {
                string sql = @"SELECT * FROM BELRORA_FATURA_DETAYBILGILERI DETAY WITH(NOLOCK) where FATURA_BELGESI = :invoiceNo";

                // External user or current user filters to see generated invoices.
                bool isExternal = LogonDetail.Current.Node.IsExternal == true && LogonDetail.Current.Node.IsExternal.Value;
                // isExternal is computed once, so the dealer clause in the SQL text and its
                // dealerCode parameter are always added together.
                if (isExternal)
                {
                    sql += @" AND BAYI_KODU = :dealerCode";
                }

                Sql(sql);
                this.AddParameter("invoiceNo", invoiceNo ?? string.Empty);
                if (isExternal)
                {
                    this.AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef ?? string.Empty);
                }

                return this.Query(nPersister).List();
            }
        }

        /// <summary>
        /// Returns the open-balance total for the current user's sales role as text. The result is
        /// an empty string when there are no rows, when the sum is NULL (DBNull converts to ""), or
        /// when anything fails.
        /// </summary>
        public static String CalculateTotalOpenInvoice()
        {
            using (NPersister conn = new NPersister())
            {
                using (NDbDataAdapter DataAdapter = conn.CreateDbDataAdapter())
                {
                    try
                    {
                        List<string> lstGroupPar = AccessConfigurator.GetStrPartyGroupList();
                        DataTable dvList = new DataTable();

                        string SelectSQL = "";

                        // Group names are compared as literal strings. If the user is in both
                        // groups, the region-manager query below replaces this one, and if in
                        // neither, the command text stays empty.
                        if (lstGroupPar.Contains("Satış Temsilcisi"))
                        {
                            // PATINDEX('%[^0]%') finds the first non-zero character, so a
                            // CARI_KODU of '0000012345' becomes '12345' and can be matched to
                            // CUSTOMER.EXTERNALREF. The rows are then kept only where the
                            // customer's PLASIYER_KODU equals the current party's external
                            // reference.
                            SelectSQL = @"SELECT SUM(CAST(REPLACE(REPLACE(TUTAR,'.',''),',','.') AS FLOAT)) TUTAR
                                            FROM BELRORA_YASLANDIRMA Y  WITH(NOLOCK) LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK) ON (C.EXTERNALREF = 
                                            SUBSTRING(Y.CARI_KODU, PATINDEX('%[^0]%', Y.CARI_KODU), LEN(Y.CARI_KODU)) )
                                            LEFT OUTER JOIN BELRORA_CUSTOMEREXT CE  WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID)
                                            WHERE CE.PLASIYER_KODU =" + NDbUtil.GetParam("PLACODE");

                            DataAdapter.SelectCommand.AddParameter("PLACODE", WLogonDetail.Current.PartyExternalRef, DbType.String);
                        }
                        if (lstGroupPar.Contains("Satış Bölge Müdürü"))
                        {
                            // The region-manager total is read from BELRORA_INVOICETOTAL, limited
                            // to rows whose PARENTID is the current node id.
                            SelectSQL = @"SELECT SUM(CAST(REPLACE(REPLACE(TUTAR,'.',''),',','.') AS FLOAT)) TUTAR 
                                    FROM BELRORA_INVOICETOTAL  WITH(NOLOCK) WHERE PARENTID=" + NDbUtil.GetParam("NODEID");
                            DataAdapter.SelectCommand.AddParameter("NODEID", WLogonDetail.Current.NodeId, DbType.String);
                        }

                        DataAdapter.SelectCommand.CommandText = SelectSQL;
                        dvList = DataAdapter.LoadTable(false);
                        String ccnt = string.Empty;


                        foreach (DataRow row in dvList.Rows)
                        {
                            // SUM returns a single row, so this loop runs at most once, and the
                            // value it keeps is that row's TUTAR.
                            ccnt = row["TUTAR"].ToString();
                        }

                        return ccnt;
                    }
                    catch
                    {
                        // Every exception becomes an empty string, so a caller cannot tell a
                        // failure apart from having no data.
                        return string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Latest refresh date recorded for BELRORA_YASLANDIRMA. Falls back to today when there is no
        /// row or the read fails.
        /// </summary>
        public static DateTime GetReportUpdateDate()
        {
            DateTime ccnt = DateTime.Today;

            using (NPersister conn = new NPersister())
            {
                using (NDbDataAdapter DataAdapter = conn.CreateDbDataAdapter())
                {
                    try
                    {
                        DataTable dvList = new DataTable();

                        string SelectSQL = "";

                        // TOP 1 combined with a descending ORDER BY returns only the newest
                        // refresh date, so the loop below assigns at most once.
                        SelectSQL = @"select TOP 1 GUNCELLEME_TARIHI FROM BELRORA_RAPOR_GUNCELLEME  WHERE RAPOR_TABLO_ADI='BELRORA_YASLANDIRMA'
                                      ORDER BY GUNCELLEME_TARIHI DESC";
                        DataAdapter.SelectCommand.CommandText = SelectSQL;
                        dvList = DataAdapter.LoadTable(false);


                        foreach (DataRow row in dvList.Rows)
                        {
                            // The value is converted with the ToDateTime extension and replaces
                            // the today default only when a row exists.
                            ccnt = row["GUNCELLEME_TARIHI"].ToDateTime();
                        }

                        return ccnt;
                    }
                    catch
                    {
                        return DateTime.Today;
                    }
                }
            }
        }
    }
}
