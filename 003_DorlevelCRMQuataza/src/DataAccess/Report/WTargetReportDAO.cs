/*
 * Computes sales target figures and their actuals for the logged-in user as string dictionaries.
 * Each of the four static methods follows the same path: read the user's party groups, pick a
 * query only when a matching group is present, run it through a data adapter, and pass the table
 * to WCommonReportDAO.CreateNumericDictionary. The personal methods require the 'Satış Temsilcisi'
 * group and match on the party's external reference. The periodic methods also accept 'Satış Bölge
 * Müdürü' and match on the node id. Any exception returns null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Database.Provider;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.Web;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WTargetReportDAO : WReportBaseDAO
    {
        public static Dictionary<string, string> CalculateTotalPersonelTarget()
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

                        if (groupList.Contains("Satış Temsilcisi"))
                        {
                            // Sums the party's amount and tonnage targets for the current year.
                            // Only the comma is swapped for a point, so '12,5' reads as 12.5.
                            query = @"SELECT SUM(CAST(REPLACE(AMOUNT,',','.') AS FLOAT)) AMOUNT, SUM(CAST(REPLACE(TONE,',','.') AS FLOAT)) TONE FROM BELRORA_PERSONALSALETARGET Y WITH(NOLOCK) LEFT OUTER JOIN PARTY P  WITH(NOLOCK) ON (P.EXTERNALREF = Y.PARTYCODE) WHERE YEAR = (SELECT YEAR(GETDATE())) AND P.EXTERNALREF = " + NDbUtil.GetParam("PLACODE"); 
                            dbDa.SelectCommand.AddParameter("PLACODE", WLogonDetail.Current.PartyExternalRef, DbType.String);
                        }                        

                        dbDa.SelectCommand.CommandText = query;
                        dt = dbDa.LoadTable();
                        return WCommonReportDAO.CreateNumericDictionary(dt);
                    }
                    catch
                    {
                        // Any exception from the group lookup, the query or the conversion ends
                        // here as null.
                        return null;
                    }
                }
            }
        }

        public static Dictionary<string, string> CalculateTotalActualPersonelTarget()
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

                        // The actual-figure counterpart of CalculateTotalPersonelTarget, taken
                        // from BELRORA_RAPOR_SAPFATURA rows for customers whose PLASIYER_KODU
                        // equals the user's party code.
                        if (groupList.Contains("Satış Temsilcisi"))
                        {
                            // NET_DEGER carries its sign as a '-' anywhere in the text. In that
                            // case the minus and dots are removed, the comma becomes a point, and
                            // the value is negated. So '1.500,00-' becomes 1500.00, then -1500,
                            // and after the division by 1000 it adds -1.5 to AMOUNT. TONE takes
                            // its sign from NET_DEGER, not from FATURALANAN_MIKTAR, and divides
                            // each quantity by 1000. Only rows whose YARATMA_TARIHI is a valid
                            // date in the current year are counted.
                            query = "SELECT (SUM(CASE\tWHEN ISNULL(NET_DEGER, '') LIKE '%-%' THEN -1 * CAST(REPLACE(REPLACE(REPLACE(NET_DEGER,'-',''),'.',''),',','.') AS FLOAT) ELSE CAST(REPLACE(REPLACE(REPLACE(NET_DEGER,'-',''),'.',''),',','.') AS FLOAT) END )/ 1000) AMOUNT,SUM(CASE\tWHEN ISNULL(NET_DEGER, '') LIKE '%-%' THEN -1 * CAST(REPLACE(REPLACE(REPLACE(FATURALANAN_MIKTAR,'-',''),'.',''),',','.') AS FLOAT) ELSE\tCAST(REPLACE(REPLACE(FATURALANAN_MIKTAR,'.',''),',','.') AS FLOAT) END / 1000) TONE FROM BELRORA_RAPOR_SAPFATURA F  WITH(NOLOCK) LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK) ON (F.BAYI_KODU = C.EXTERNALREF) LEFT OUTER JOIN BELRORA_CUSTOMEREXT CE  WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) WHERE CE.PLASIYER_KODU = " + NDbUtil.GetParam("PLACODE") + 
" AND ISDATE(YARATMA_TARIHI) != 0 AND YEAR(YARATMA_TARIHI) = YEAR(GETDATE())";
                            dbDa.SelectCommand.AddParameter("PLACODE", WLogonDetail.Current.PartyExternalRef, DbType.String);
                        }

                        dbDa.SelectCommand.CommandText = query;
                        dt = dbDa.LoadTable();
                        return WCommonReportDAO.CreateNumericDictionary(dt);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        public static Dictionary<string, string> CalculatePeriodicTarget()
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

                        // Either group gets the same node-level lookup. Unlike the personal
                        // target, these rows are read as stored, without summing.
                        if (groupList.Contains("Satış Temsilcisi") || groupList.Contains("Satış Bölge Müdürü"))
                        {
                            query = @"SELECT AMOUNT, TONE 
                                   FROM BELRORA_PERIODICNODETARGET WITH(NOLOCK) 
                                   WHERE NODEID =" + NDbUtil.GetParam("NODEID");
                            dbDa.SelectCommand.AddParameter("NODEID", WLogonDetail.Current.NodeId, DbType.String);
                        }

                        dbDa.SelectCommand.CommandText = query;
                        dt = dbDa.LoadTable();
                        return WCommonReportDAO.CreateNumericDictionary(dt);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        public static Dictionary<string, string> CalculateActualPeriodicTarget()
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

                        // Same shape as CalculatePeriodicTarget, but it reads the node's actual
                        // figures instead of its targets.
                        if (groupList.Contains("Satış Temsilcisi") || groupList.Contains("Satış Bölge Müdürü"))
                        {
                            query = @"SELECT AMOUNT, TONE 
                                   FROM BELRORA_PERIODICACTUALPERSONELTARGET WITH(NOLOCK) 
                                   WHERE NODEID =" + NDbUtil.GetParam("NODEID");
                            dbDa.SelectCommand.AddParameter("NODEID", WLogonDetail.Current.NodeId, DbType.String);
                        }

                        dbDa.SelectCommand.CommandText = query;
                        dt = dbDa.LoadTable();
                        return WCommonReportDAO.CreateNumericDictionary(dt);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }
    }
}
