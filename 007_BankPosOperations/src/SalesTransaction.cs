using System.Collections.Generic;
using ePayment;
using SaleUtility;

namespace BankPosOperations
{
    /// <summary>
    /// Base for the per-bank sale gateways. A subclass fills CreditCardInformation and
    /// SalesInformation, then sends the sale from DoSalesTransaction.
    /// </summary>
    public abstract class SalesTransaction
    {
        private CreditCardInformation creditCardInformation;
        private List<SalesInformation> salesInformation;

        /// <summary>
        /// Satış işlemi gerçekleştirilmek istendiğinde 
        /// gerekli bilgiler gönderilir ve banka satış işlemine tabi tutulur.
        /// </summary>
        public abstract OpResult DoSalesTransaction(string cardNumber, string expireMonth, string expireYear, string controlId, 
                                                             string orderId, int installmentCount, double totalPrice, string firmcode, 
                                                             string username, string password, string terminalID);

        public abstract void SaveApprovementInformation(OpResult opResult);

        /// <summary>
        /// Kredi kartı bilgilerini getirip setleyen özellik
        /// </summary>
        public CreditCardInformation CreditCardInformation
        {
            // Null until a subclass assigns it. Subclasses read it only after their set step has
            // run.
            get { return creditCardInformation; }
            set { creditCardInformation = value; }
        }

        /// <summary>
        /// Satış bilgilerini getirip setleyen özellik
        /// </summary>
        public List<SalesInformation> SalesInformation
        {
            get
            {
                // Created on first read, so this getter never returns null, even after the setter
                // was given null.
                if (salesInformation == null)
                    salesInformation = new List<SalesInformation>();

                return salesInformation;
            }
            set { salesInformation = value; }
        }

    }
}
