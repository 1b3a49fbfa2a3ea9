/*
 * Five kinds of report column value, numbered by default 0 to 4 with String first, so an unset
 * field reads as String.
 */
using System;

namespace Dorlevel.CRM.Quataza.Lib
{
    public enum ReportColumnDataType
    {
        String,
        Amount,
        Quantity,
        Ratio,
        Date
    }
}
