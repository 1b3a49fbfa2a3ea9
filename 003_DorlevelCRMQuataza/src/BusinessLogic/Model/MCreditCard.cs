/*
 * Card payment form model that inherits the MBase notifications. The constructor defaults Month
 * and Year to the current date as two-digit strings. It then builds month and year dropdowns whose
 * values use the same format, so each list preselects the default. Payable numbers arrive as one
 * semicolon-separated string, which ParsePayableNumberList splits for callers.
 */
using System.Collections.Generic;

using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Utils.Extensions;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System;
using System.Linq.Expressions;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource.Common;
using Dorlevel.Framework.Entity;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.UI;
using Dorlevel.Framework.Web.UI.Helpers.DorlevelHtmlHelper;
using Dorlevel.Framework.Web.UI.Helpers.Grid;
using System.Linq.Expressions;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    public class MCreditCard:MBase
    {
        public MCreditCard() {
            // March becomes "03", matching the padded values that the month list below uses.
            Month = DateTime.Now.Month.ToString().PadLeft(2,'0');
            // Keeps the last two digits of a four-digit year: 2025 gives "25".
            Year = DateTime.Now.Year.ToString().Substring(2,2);

            List<SelectListItem> months = new List<SelectListItem>();
            for (int i = 1; i <= 12; i++) {
                months.Add(new SelectListItem {  Text = i.ToString().PadLeft(2,'0'), Value = i.ToString().PadLeft(2,'0') });
            }
            // The selected value is Month, so preselection works only because the item values are
            // padded the same way.
            MonthList = new SelectList(months, "Value", "Text", Month);

            List<SelectListItem> years = new List<SelectListItem>();
            // Covers eleven years inclusive: in 2025 the list runs from "25" to "35", in the same
            // two-digit form as Year.
            for (int i = DateTime.Now.Year; i <= DateTime.Now.Year + 10; i++)
            {
                years.Add(new SelectListItem { Text = i.ToString().Substring(2,2), Value = i.ToString().Substring(2,2) });
            }
            YearList = new SelectList(years, "Value", "Text", Year);
        }

        public int OrderId { get; set; }

        public bool ByOrder { get; set; }

        public bool ByPayable { get; set; }

        public string PayableNumberList { get; set; }

        /// <summary>
        /// Returns PayableNumberList parsed as array
        /// </summary>
        public string[] ParsePayableNumberList() {
            if (PayableNumberList.Assigned()) {
                // Empty pieces are dropped but the rest are not trimmed: "A;;B; " gives "A", "B"
                // and " ".
                var array = PayableNumberList.Split(new char[] {';'},StringSplitOptions.RemoveEmptyEntries);
                return array;
            }
            // Returns an empty array instead of null, so callers can loop without a null check.
            return new string[0];
        }

        public int? CustomerId {get;set;}

        [NLookup]
        [SkipValidation]
        public virtual CustomerLookupEntity Customer { get; set; }

        public int? BankAgreementId { get; set; }

        [SkipValidation]
        [NLookup]
        public Quataza.Entity.BELRORA_BankAgreementEntity BankAgreement { get; set; }

        public double? Amount { get; set; }

        [NStringLength(50)]
        public string CardOwner { get; set; }

        [NStringLength(16)]
        public string CardNumber { get; set; }

        [NStringLength(3)]
        public string CVV { get; set; }

        [CRMDisplayName(LangCRMCustomization.WPaymentCard_CreditCard_CardMonth)]
        public string Month { get; set; }

        [CRMDisplayName(LangCRMCustomization.WPaymentCard_CreditCard_CardYear)]
        public string Year { get; set; }

        public SelectList MonthList { get; set; }

        public SelectList YearList { get; set; }

        public string OperationId { get; set; }
    }
}
