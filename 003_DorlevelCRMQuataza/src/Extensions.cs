/*
 * Extension methods for the Quataza web layer. They cover rounding with midpoints away from zero,
 * two-letter delivery condition codes in both directions, bank display names, HTTP method checks,
 * view flags taken from the ViewBag or the logged-on user, and formatting of dates, amounts,
 * quantities, strings and ratios. Each Write method has an IList overload that returns an empty
 * string when Assigned fails or the index is not below Count; otherwise it formats the element at
 * that index. Number separators follow the current culture.
 */
using System;
using System.Collections;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web;
using Dorlevel.CRM.Quataza.Web;
using System.Web.Mvc;

namespace Dorlevel.CRM.Quataza
{
    public static class Extensions
    {
        /// <summary>
        /// Two decimals by default; 0.125 becomes 0.13, where banker's rounding would give 0.12.
        /// </summary>
        public static double Round(this double val)
        {
            return Round(val, 2);
        }

        /// <summary>
        /// Midpoints move away from zero, so -0.125 at two digits gives -0.13.
        /// </summary>
        public static double Round(this double val, int digits)
        {
            return Math.Round(val, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Any value other than TrainDelivery and ShippedFromFactory, CustomerDelivery included,
        /// maps to FR.
        /// </summary>
        public static string ToDeliveryCondition(this DeliveryCondition val)
        {
            switch (val)
            {
                case DeliveryCondition.TrainDelivery: return "TR";
                case DeliveryCondition.ShippedFromFactory: return "EN";
                default: return "FR";
            }
        }

        /// <summary>
        /// The inverse of the method above. Matching is case-sensitive, and null, FR, lower-case or
        /// unknown codes all fall back to CustomerDelivery.
        /// </summary>
        public static DeliveryCondition ToDeliveryCondition(this string val)
        {
            switch (val)
            {
                case "TR": return DeliveryCondition.TrainDelivery;
                case "EN": return DeliveryCondition.ShippedFromFactory;
                default: return DeliveryCondition.CustomerDelivery;
            }
        }

        /// <summary>
        /// GarantiBank and Garanti share one display name; unlisted bank types give an empty
        /// string.
        /// </summary>
        public static string ToBankName(this SaleUtility.BankType bankType)
        {
            switch (bankType)
            {
                case SaleUtility.BankType.AkBank:        return "Akbank";
                case SaleUtility.BankType.AsyaBank:      return "Bank Asya";
                case SaleUtility.BankType.CitiBank:      return "Citibank";
                case SaleUtility.BankType.DenizBank:     return "Denizbank";
                case SaleUtility.BankType.FinansBank:    return "Finansbank";
                case SaleUtility.BankType.FortisBank:    return "Fortis";
                case SaleUtility.BankType.GarantiBank:
                case SaleUtility.BankType.Garanti:       return "Garanti Bankası";
                case SaleUtility.BankType.HSBC:          return "HSBC";
                case SaleUtility.BankType.HalkBank:      return "Halk Bankası";
                case SaleUtility.BankType.IsBank:        return "İş Bankası";
                case SaleUtility.BankType.TEBank:        return "TEB";
                case SaleUtility.BankType.YapiKredi:     return "Yapı Kredi";
                default:
                     return "";
            }
        }


        /// <summary>
        /// The method is lower-cased before comparing, so POST and post both match; HttpMethod is
        /// read only after Assigned passes.
        /// </summary>
        public static bool IsHttpPost(this System.Web.HttpRequestBase request)
        {
            return request.Assigned() && request.HttpMethod.ToLower().Equals("post");
        }

        public static bool IsHttpGet(this System.Web.HttpRequestBase request)
        {
            return request.Assigned() && request.HttpMethod.ToLower().Equals("get");
        }

        /// <summary>
        /// ReportExport is read from the dynamic ViewBag; when it is missing or null the result is
        /// false, and when set it must hold a bool for the cast.
        /// </summary>
        public static bool IsReportExport(this System.Web.Mvc.WebViewPage viewPage)
        {
            if (viewPage.ViewBag != null && viewPage.ViewBag.ReportExport != null)
            {
                return (bool)viewPage.ViewBag.ReportExport;
            }

            return false;
        }

        /// <summary>
        /// The page argument only makes this callable from views; the value comes solely from
        /// WLogonDetail.
        /// </summary>
        public static bool IsResponsible(this WebViewPage viewPage)
        {
            return WLogonDetail.IsResponsible;
        }

        public static bool IsNotResponsible(this WebViewPage viewPage)
        {
            return !WLogonDetail.IsResponsible;
        }

        public static int? GetCustomerId(this WebViewPage viewPage)
        {
            return WLogonDetail.CustomerId;
        }

        /// <summary>
        /// Only boxed DateTime values are formatted, as day, month and four-digit year with literal
        /// dots. A nullable date with a value also counts, since it boxes as DateTime; null and
        /// other types give an empty string.
        /// </summary>
        public static string WriteDate(this object val)
        {
            return val.Assigned() && val is DateTime ? Convert.ToDateTime(val).ToString("dd.MM.yyyy") : String.Empty;
        }

        public static string WriteDate(this IList list, int index)
        {
            return list.Assigned() && (list.Count > index) ? WriteDate(list[index]) : String.Empty;
        }

        /// <summary>
        /// Only double and decimal are formatted, so an int amount gives an empty string. The
        /// symbol is appended with no space: 1234.5 with currency and comma grouping gives
        /// 1,234.50TL.
        /// </summary>
        public static string WriteAmount(this object val, string stringPattern = "#,##0.00", bool currency = false, string currencySymbol = "TL")
        {
            if (val.Assigned())
            {
                if (val is double) { return Convert.ToDouble(val).ToString(stringPattern) + (currency ? currencySymbol : ""); }
                if (val is decimal) { return Convert.ToDecimal(val).ToString(stringPattern) + (currency ? currencySymbol : ""); }
            }

            return String.Empty;
        }

        public static string WriteAmount(this IList list, int index, string stringPattern = "#,##0.00", bool currency = false, string currencySymbol = "TL")
        {
            return list.Assigned() && (list.Count > index) ? WriteAmount(list[index], stringPattern, currency, currencySymbol) : String.Empty;
        }


        /// <summary>
        /// Doubles drop trailing zeros under 0.##, so 2.50 gives 2.5 and 3.0 gives 3. Ints ignore
        /// the pattern, and decimals give an empty string.
        /// </summary>
        public static string WriteQuantity(this object val, string stringPattern = "0.##")
        {
            if (val.Assigned())
            {
                if (val is double) { return Convert.ToDouble(val).ToString(stringPattern); }
                if (val is int) { return Convert.ToInt32(val).ToString(); }
            }

            return String.Empty;
        }

        public static string WriteQuantity(this IList list, int index, string stringPattern = "0.##")
        {
            return list.Assigned() && (list.Count > index) ? WriteQuantity(list[index], stringPattern) : String.Empty;
        }

        /// <summary>
        /// Unlike the other writers, any non-null value is accepted and rendered with its own
        /// ToString.
        /// </summary>
        public static string WriteString(this object val)
        {
            return val == null ? string.Empty : val.ToString();
        }

        public static string WriteString(this IList list, int index)
        {
            return list.Assigned() && (list.Count > index) ? WriteString(list[index]) : String.Empty;
        }

        /// <summary>
        /// The P pattern multiplies by 100 and adds the culture's percent sign, so 0.125 shows as
        /// 12.50 percent. Decimals are converted to double first.
        /// </summary>
        public static string WriteRatio(this object val, string stringPattern = "P")
        {
            if (val.Assigned())
            {
                if (val is double) { var value = Convert.ToDouble(val); return value.ToString(stringPattern); }
                if (val is decimal) { return Convert.ToDouble(val).ToString(stringPattern); }
            }

            return String.Empty;
        }

        public static string WriteRatio(this IList list, int index, string stringPattern = "P")
        {
            return list.Assigned() && (list.Count > index) ? WriteRatio(list[index], stringPattern) : String.Empty;
        }
    }
}
