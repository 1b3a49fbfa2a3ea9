/*
 * Reads company and delivery-customer data for reports. GetCompanyData builds a query on
 * BELRORA_COMPANY_INFO through the WReportBaseDAO builder and narrows it by a customer code, taken
 * from the logged-on node or from the filter. The other three methods run one raw SQL lookup: the
 * customers linked to a given code through BELRORA_TESLIMCARI. They return it as a code-to-label
 * map, as a typed list limited to rows with CE.KILIT = 0, or as the raw DataTable.
 */
using System;
using System.Collections.Generic;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Database.Provider;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using System.Collections;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Configurator;
using System.Data;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WCompanyDAO : WReportBaseDAO
    {
        /// <summary>
        /// Adds at most one CARI_KOD condition. With showCompanyInfo, an external node is limited
        /// to its own customer's ExternalRef whatever the filter holds, and an internal user is
        /// limited only when the filter names a customer. Without showCompanyInfo, DeliveryAddress
        /// supplies the code. When top is given, it caps the row count.
        /// </summary>
        public IList GetCompanyData(RICompany filter, bool showCompanyInfo = false, int? top = null)
        {
            using (var persister = new NPersister())
            {
                Top(top);
                Sql("SELECT * FROM BELRORA_COMPANY_INFO WITH(NOLOCK) ");

                if (showCompanyInfo)
                {
                    if (LogonDetail.Current.Node.IsExternal.Value)
                    {
                        AppendWhereSql("CARI_KOD = :dealerCode");
                        AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                    }
                    else
                    {
                        // CustomerId is numeric, so WCustomerDAO.GetExternalRef supplies the value
                        // that is compared with CARI_KOD.
                        if (filter.CustomerId.Assigned())
                        {
                            AppendWhereSql("CARI_KOD = :custCode");
                            AddParameter("custCode", WCustomerDAO.GetExternalRef(filter.CustomerId.Value));
                        }
                    }
                }
                else
                {
                    if (filter.DeliveryAddress.Assigned())
                    {
                        AppendWhereSql("CARI_KOD = :custCode");
                        // Assigned() has passed, so ToString gives the int's digits: 120 becomes
                        // "120".
                        AddParameter("custCode", filter.DeliveryAddress.ToString());
                    }
                }
                // Query joins the SQL pieces, binds the parameters and the cap, then clears the
                // builder, so the next call on this DAO starts empty. No ORDER BY was added, so
                // the rows come back unsorted.
                return Query(persister).List();
            }
        }

        

        /// <summary>
        /// customerId is matched against BELRORA_TESLIMCARI.CARI_KOD, so it is a customer code, not a
        /// numeric id. The result maps each linked delivery customer's code to a one-line label.
        /// </summary>
        public Dictionary<string, string> GetAddresses(string customerId)
        {
            using (NPersister persist = new NPersister())
            {
                Dictionary<string, string> d = new Dictionary<string, string>();
                using (var db = persist.CreateDbDataAdapter())
                {
                    DataTable dt = new DataTable();
                    // The WHERE tests a BELRORA_TESLIMCARI column, so rows with no delivery link are
                    // dropped and both outer joins act as inner joins. The column order is fixed
                    // because the loop reads by position: name, code, address, city, phone.
                    var query = "SELECT    \r\n                            C.CUSTOMERNAME AS CARI_ISIM,     \r\n                            C.EXTERNALREF AS CARI_KOD,     \r\n                            CE.CARI_ADRES,      \r\n                            (SELECT CITY FROM CITY  WITH(NOLOCK) WHERE CITYID = C.CITYID) AS IL,      \r\n                            C.PHONE AS CARI_TEL  \r\n                            FROM BELRORA_CUSTOMEREXT CE  WITH(NOLOCK)          \r\n                            LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK)           \r\n                            ON (C.CUSTOMERID=CE.CUSTOMERID)         \r\n                            LEFT OUTER JOIN BELRORA_TESLIMCARI  WITH(NOLOCK) ON C.EXTERNALREF = BELRORA_TESLIMCARI.TESLIM_CARI\r\n                            WHERE BELRORA_TESLIMCARI.CARI_KOD = " + NDbUtil.GetParam("EXTREF") + " ORDER BY CARI_ISIM";
                    // The code is bound as a string parameter behind the placeholder from
                    // NDbUtil.GetParam("EXTREF") rather than being pasted into the SQL text.
                    db.SelectCommand.AddParameter("EXTREF", customerId, System.Data.DbType.String);
                    db.SelectCommand.CommandText = query;
                    dt = db.LoadTable();

                    foreach (DataRow r in dt.Rows)
                    {
                        // Keyed by code, so a code returned twice keeps the last label. City and phone
                        // are trimmed. A label looks like "Name, 120, Street 5, City, 555".
                        d[Convert.ToString(r[1])] = Convert.ToString(r[0]) + ", " + Convert.ToString(r[1]) + ", " + Convert.ToString(r[2]) + ", " + Convert.ToString(r[3]).Trim() + ", " + Convert.ToString(r[4]).Trim();
                    }
                    return d;
                }
            }
        }

        /// <summary>
        /// One delivery customer. FriendlyName joins the five text fields with bare commas, as in
        /// "Name,120,Street 5,City,555", whereas GetAddresses adds a space after each comma and
        /// trims the city and phone.
        /// </summary>
        public class CustomerDeliveryAddress
        {
            public int CustomerId { get; set; }
            public string CustomerCode { get; set; }
            public string CustomerName { get; set; }
            public string CustomerAddress { get; set; }
            public string CustomerCity { get; set; }
            public string CustomerPhone { get; set; }
            public string FriendlyName
            {
                get
                {
                    return string.Format("{0},{1},{2},{3},{4}", this.CustomerName, this.CustomerCode, this.CustomerAddress, this.CustomerCity, this.CustomerPhone);
                }
            }
        }
        /// <summary>
        /// Same lookup as GetAddresses, plus the CUSTOMERID column and a CE.KILIT = 0 condition.
        /// Every row is kept, duplicate codes included, in the query's name order.
        /// </summary>
        public List<CustomerDeliveryAddress> GetCustomerDeliveryAddress(string customerId)
        {
            List<CustomerDeliveryAddress> q = new List<CustomerDeliveryAddress>();
            using (NPersister persist = new NPersister())
            {
                using (var db = persist.CreateDbDataAdapter())
                {
                    DataTable dt = new DataTable();
                    var query = @"SELECT     
                            C.CUSTOMERNAME AS CARI_ISIM,     
                            C.EXTERNALREF AS CARI_KOD,     
                            CE.CARI_ADRES,      
                            (SELECT CITY FROM CITY  WITH(NOLOCK) WHERE CITYID = C.CITYID) AS IL,      
                            C.PHONE AS CARI_TEL,
                            C.CUSTOMERID AS CUSTOMERID
                            FROM BELRORA_CUSTOMEREXT CE  WITH(NOLOCK)          
                            LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK)           
                            ON (C.CUSTOMERID=CE.CUSTOMERID)         
                            LEFT OUTER JOIN BELRORA_TESLIMCARI  WITH(NOLOCK) ON C.EXTERNALREF = BELRORA_TESLIMCARI.TESLIM_CARI
                            WHERE BELRORA_TESLIMCARI.CARI_KOD = " + NDbUtil.GetParam("EXTREF") + " AND CE.KILIT = 0 ORDER BY CARI_ISIM";
                    db.SelectCommand.AddParameter("EXTREF", customerId, System.Data.DbType.String);
                    db.SelectCommand.CommandText = query;
                    dt = db.LoadTable();

                    foreach (DataRow r in dt.Rows)
                    {
                        // Columns are read by position, so the SELECT order must not change;
                        // CUSTOMERID is column 5. The WHERE needs a matched BELRORA_TESLIMCARI
                        // row, which in turn needs a CUSTOMER row, so CUSTOMERID is never null
                        // here and Convert.ToInt32 gets a value.
                        q.Add(new CustomerDeliveryAddress()
                        {
                            CustomerId = Convert.ToInt32(r[5]),
                            CustomerCode = Convert.ToString(r[1]),
                            CustomerName = Convert.ToString(r[0]),
                            CustomerAddress = Convert.ToString(r[2]),
                            CustomerCity = Convert.ToString(r[3]),
                            CustomerPhone = Convert.ToString(r[4]),
                        });
                    }
                    return q;
                }
            }
        }
        
        /// <summary>
        /// Static, so it shares no builder state. It runs the GetAddresses query and returns the
        /// table unchanged, with the columns CARI_ISIM, CARI_KOD, CARI_ADRES, IL and CARI_TEL.
        /// </summary>
        public static DataTable GetExcelData(string customerId)
        {
            using (NPersister persist = new NPersister())
            {
                using (var db = persist.CreateDbDataAdapter())
                {
                    DataTable dt = new DataTable();
                    var query = "";
                    query = "SELECT    \r\n                            C.CUSTOMERNAME AS CARI_ISIM,     \r\n                            C.EXTERNALREF AS CARI_KOD,     \r\n                            CE.CARI_ADRES,      \r\n                            (SELECT CITY FROM CITY  WITH(NOLOCK) WHERE CITYID = C.CITYID) AS IL,      \r\n                            C.PHONE AS CARI_TEL  \r\n                            FROM BELRORA_CUSTOMEREXT CE   WITH(NOLOCK)         \r\n                            LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK)           \r\n                            ON (C.CUSTOMERID=CE.CUSTOMERID)         \r\n                            LEFT OUTER JOIN BELRORA_TESLIMCARI  WITH(NOLOCK) ON C.EXTERNALREF = BELRORA_TESLIMCARI.TESLIM_CARI\r\n                            WHERE BELRORA_TESLIMCARI.CARI_KOD = " + NDbUtil.GetParam("EXTREF") + " ORDER BY CARI_ISIM";
                    db.SelectCommand.AddParameter("EXTREF", customerId, System.Data.DbType.String);
                    db.SelectCommand.CommandText = query;
                    dt = db.LoadTable();
                    return dt;
                }
            }
        }
    }
}
