/*
 * Carries card payment input: customer, bank, installment count, order references, entered and
 * calculated amounts and card fields, plus Message for showing validation errors through binding.
 */
using System.Collections.Generic;
using Dorlevel.Framework.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Payment
{
    public class PaymentRequest
    {
        public string CustomerCode { get; set; }
        public int BankId { get; set; }
                   
        /// <summary>
        /// The setter discards whatever is assigned, so ExpireDate is always Month followed by
        /// Year, for example Month "05" and Year "27" give "0527".
        /// </summary>
        public string ExpireDate { get { return Month + Year; } set { } }

        public string Month { get; set; }

        public List<string> MonthList { get; set; }

        public string Year { get; set; }

        public List<string> YearList { get; set; }

        #region Card Information
        [NRequired]
        public string CardOwner { get; set; }

        /// <summary>
        /// NStringLength caps the card number at 16 characters, as it caps CVV at 3 below.
        /// </summary>
        [NRequired]
        [NStringLength(16)]
        public string CardNumber { get; set; }

        [NRequired]
        [NStringLength(3)]
        public string CVV { get; set; }
        #endregion

        public string OrderId { get; set; }
        public string DorlevelOrderId { get; set; }
        public int Installment { get; set; }
        public double TotalPrice { get; set; }
        public double CalculatedTotalPrice { get; set; }
        /// <summary>
        /// Doğrulamada oluşan hataların önce binding alınması 
        /// ve sonra validasyon alanları üzerinden kullanıcıya gösterilmesi
        /// amacıyla oluşturuldu.
        /// </summary>
        public string Message { get; set; }
    }
}
