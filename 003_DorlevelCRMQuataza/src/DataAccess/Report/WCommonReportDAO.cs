/*
 * Reads the totals from the first row of a result table into a map with the keys "tutar" and
 * "ton", filled from the AMOUNT and TONE columns.
 */
using System.Collections.Generic;
using System.Data;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Entity.Common;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WCommonReportDAO
    {
        public static Dictionary<string, string> CreateNumericDictionary(DataTable dt)
        {
            // ilk satırdan al
            var sums = new Dictionary<string, string>()
        {
            { "tutar", "0" },
            { "ton", "0" },
        };

            // An unassigned or empty table, or a cell that fails Assigned(), leaves the default
            // "0", and rows after the first are ignored. Example: AMOUNT 1500 with TONE unset
            // gives tutar "1500" and ton "0".
            if (dt.Assigned() && dt.Rows.Count > 0)
            {
                var row = dt.Rows[0];
                if (row["AMOUNT"].Assigned())
                    sums["tutar"] = row["AMOUNT"].ToString();

                if (row["TONE"].Assigned())
                    sums["ton"] = row["TONE"].ToString();
            }

            return sums;
        }
    }
}
