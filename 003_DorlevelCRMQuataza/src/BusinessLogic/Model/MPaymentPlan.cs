/*
 * Holds a payment plan grouped by bank. MPaymentPlan carries BankPayment entries, and each entry
 * has a bank, a currency, a total and BankPaymentDetail rows that describe installment options.
 * The constructors create the lists, so callers can add to them at once.
 */
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Utils.Extensions;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource.Common;
using Dorlevel.Framework.Entity;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.UI;
using Dorlevel.Framework.Web.UI.Helpers.DorlevelHtmlHelper;
using Dorlevel.Framework.Web.UI.Helpers.Grid;
using System.Collections.Generic;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    public class MPaymentPlan : MBase
    {
        public MPaymentPlan()
        {
            Banks = new List<BankPayment>();
        }

        public List<BankPayment> Banks { get; set; }
    }

    public class BankPayment 
    {

        public BankPayment() {
            // Currency defaults to "TL" unless a caller overwrites it.
            Currency = "TL";
            Payments = new List<BankPaymentDetail>();
        }
        public Quataza.Entity.BELRORA_BankEntity Bank { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// A plain stored value; nothing here sums it from Payments.
        /// </summary>
        public double TotalAmount { get; set; }

        public List<BankPaymentDetail> Payments { get; set; }
    }

    public class BankPaymentDetail {

        public int AggrementId { get; set; }

        public int Installment { get; set; }

        public int BankAddInstallment { get; set; }

        public double InstallmentAmount { get; set; }

        /// <summary>
        /// Stored for each detail row. No code here relates it to Installment times
        /// InstallmentAmount.
        /// </summary>
        public double TotalAmount { get; set; }

        public int DueDay { get; set; }

        public double Interest { get; set; } 
    }
}
