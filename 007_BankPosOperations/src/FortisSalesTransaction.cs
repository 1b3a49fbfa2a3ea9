using System;
using System.Linq;
using ePayment;
using SaleUtility;

namespace BankPosOperations
{
    /// <summary>
    /// Sends sales through cc5payment to the Fortis cc5ApiServer endpoint.
    /// </summary>
    public class FortisSalesTransaction : SalesTransaction
    {
        #region Private Methods

        /// <summary>
        /// Kredi kartı bilgilerini set eden metod
        /// </summary>
        /// <param name="cardNumber">Kart Numarası</param>
        /// <param name="expireMonth">Son kullanma ayı</param>
        /// <param name="expireYear">Son kullanma yılı</param>
        /// <param name="controlId">Kontrol Numarası</param>
        private void setCreditCardInformation(string cardNumber, string expireMonth, string expireYear, string controlId)
        {
            CreditCardInformation = new CreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
        }

        /// <summary>
        /// Satış bilgilerini set eden metod
        /// </summary>
        /// <param name="orderId">Sipariş numarası</param>
        /// <param name="installmentCount">Taksit Adedi</param>
        /// <param name="totalPrice">Toplam Fiyat</param>
        private void setSalesInformation(string orderId, int installmentCount, double totalPrice)
        {
            // The value from FillCharPrefix(orderId, 24, '0') is what is sent as oid and echoed in
            // OpResult.OrderId, not the raw orderId.
            SalesInformation salesInformation = new SalesInformation(BankOpLib.FillCharPrefix(orderId, 24, '0'), installmentCount, totalPrice);
            // Replaces any earlier entry in the list. DoSale reads only the entry at index 0.
            SalesInformation.Clear();
            SalesInformation.Add(salesInformation);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fortis'e satış yapacak öncelikle
        /// satış işlemini yapabilmek için gerekli bilgi
        /// setleri gönderilir daha sonra banka ile işlem 
        /// gerçekleştirilir.
        /// </summary>
        public override OpResult DoSalesTransaction(string cardNumber, string expireMonth, string expireYear, string controlId, string orderId, int installmentCount, double totalPrice, string firmcode, string username, string password, string terminalID)
        {
            cc5payment cc5pay = new cc5payment();
            // Both set calls must run before DoSale, which reads CreditCardInformation and
            // SalesInformation[0]. Exceptions thrown here are outside DoSale's try and reach the
            // caller.
            setCreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
            setSalesInformation(orderId, installmentCount, totalPrice);
            return DoSale(cc5pay, firmcode, username, password);
        }

        #endregion

        #region Privates
        /// <summary>
        /// Asıl satış işlemini gerçekleştiren metod. Banka
        /// response'unu işler ve OpResult olarak geri döndürür.
        /// </summary>
        private OpResult DoSale(cc5payment cc5pay, string firmcode, string username, string password)
        {
            // Any exception from here on is logged and becomes a null return, so callers must
            // check for null before reading the result.
            try
            {
                cc5pay.host = "https://fortissanalpos.est.com.tr/servlet/cc5ApiServer";
                cc5pay.name = username;
                cc5pay.password = password;
                cc5pay.clientid = firmcode;
                cc5pay.orderresult = 0;
                // ISO 4217 numeric code for Turkish lira.
                cc5pay.currency = "949";
                cc5pay.chargetype = "Auth";
                cc5pay.expmonth = CreditCardInformation.ExpireMonth;
                cc5pay.expyear = CreditCardInformation.ExpireYear;
                cc5pay.cardnumber = CreditCardInformation.CardNumber;
                cc5pay.cv2 = CreditCardInformation.ControlNumber.ToString();
                // One payment is sent as an empty taksit. Any other count goes as its digits, e.g.
                // 3 becomes "3".
                cc5pay.taksit = SalesInformation[0].Installment == 1 ? "" : SalesInformation[0].Installment.ToString();
                // The total is formatted by double.ToString() under the current culture, then
                // passed through controlTotal.
                cc5pay.subtotal = controlTotal(SalesInformation[0].Total.ToString());
                cc5pay.oid = SalesInformation[0].OrderId;

                string result = cc5pay.processorder();

                // Only Result and OrderId are set for every outcome. The other fields depend on
                // the branch below.
                OpResult operationInformation = new OpResult();
                operationInformation.Result = result;
                operationInformation.OrderId = SalesInformation[0].OrderId;
                //Result 1 çıkarsa ve appr parametresi Approved ise o zaman işlem başarılı geçmiştir. 

                if (cc5pay.appr == "Approved" && result == "1")
                {
                    operationInformation.IsSuccessful = true;
                    operationInformation.AuthCode = cc5pay.code;
                }
                else
                {
                    operationInformation.ErrorDetail = cc5pay.errmsg;
                    operationInformation.ErrorCode = cc5pay.err;

                    // Extra gateway text, when present and non-empty, is appended in parentheses,
                    // e.g. "msg" becomes "msg (text )".
                    if (cc5pay.ExtraDoc != null)
                        if (cc5pay.ExtraDoc.InnerText != null && cc5pay.ExtraDoc.InnerText != string.Empty)
                            operationInformation.ErrorDetail += " (" + cc5pay.ExtraDoc.InnerText + " )";
                }

                return operationInformation;
            }
            catch (Exception ex)
            {
                SaleUtility.EventLogger.Log("BankPosOperation-FortisSalesTransaction-DoSale hata olustu", ex);
                return null;
            }
        }

        /// <summary>
        /// Turns every '.' into ','. Example: 12.5 formatted as "12.5" becomes "12,5". A string
        /// already using a comma passes through unchanged.
        /// </summary>
        private string controlTotal(string price)
        {
            if (price.Contains("."))
                return price.Replace(".", ",");
            else
                return price;
        }

        public override void SaveApprovementInformation(OpResult opResult)
        {
        }

        #endregion
    }
}
