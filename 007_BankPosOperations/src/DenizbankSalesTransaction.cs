using System;
using ePayment;
using SaleUtility;

namespace BankPosOperations
{
    /// <summary>
    /// Sends a sale through the cc5payment component to the host set in DoSale. Card and sale data
    /// are stored on the base class before each call.
    /// </summary>
    public class DenizbankSalesTransaction : SalesTransaction
    {
        /// <summary>
        /// Satışta kullanılacak kredi kartı bilgilerinin girilmesi sağlanıyor.
        /// </summary>
        /// <param name="cardNumber"> Girilen kredi kartı numarası</param>
        /// <param name="expireMonth"> Kredi kartı son kullanılma tarihinin ayı</param>
        /// <param name="expireYear"> Kredi kartı son kullanılma tarihinin yılı</param>
        /// <param name="controlId"> Kredi kartının arka tarafında bulunan doğrulama kodu</param>
        private void setCreditCardInformation(string cardNumber, string expireMonth, string expireYear, string controlId)
        {
            this.CreditCardInformation = new CreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
        }

        /// <summary>
        /// Gerçekleştirilecek satışın bilgilerinin girilmesi sağlanıyor.
        /// </summary>
        /// <param name="orderId">Sipariş kodu(satış yapılıyorsa Fatura_Id, tahsilat yapılıyorsa Taksit_Id gönderilmelidir.)</param>
        /// <param name="installmentCount">Taksit-sayısı</param>
        /// <param name="totalPrice"> Toplam tutar</param>
        private void setSalesInformation(string orderId, int installmentCount, double totalPrice)
        {
            // Order ids shorter than 24 characters are left-padded with '0', so "123" becomes 21
            // zeros followed by "123". Longer ids are kept as they are.
            SalesInformation info = new SalesInformation(BankOpLib.FillCharPrefix(orderId, 24, '0'), installmentCount, totalPrice);
            // DoSale reads only the first entry of this list.
            this.SalesInformation.Clear();
            this.SalesInformation.Add(info);
        }

        /// <summary>
        /// terminalID is not used by this bank. Returns null when sending the sale or reading the
        /// reply throws.
        /// </summary>
        public override OpResult DoSalesTransaction(string cardNumber, string expireMonth, string expireYear, string controlId, string orderId, int installmentCount, double totalPrice, string firmcode, string username, string password, string terminalID)
        {
            ePayment.cc5payment cc5pay = new ePayment.cc5payment();
            setCreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
            setSalesInformation(orderId, installmentCount, totalPrice);
            return DoSale(cc5pay, firmcode, username, password);
        }

        /// <summary>
        /// Yapılacak satışla ilgili bilgilerin bankaya iletilmesini sağlayan metot.
        /// </summary>
        /// <param name="cc5pay"></param> Bankaya iletilecek bilgilerin toplanmasını sağlayan class
        /// <param name="firmcode"></param>ClientId
        /// <param name="username"></param>Name
        /// <param name="password"></param>Password
        /// <returns></returns>Bankanın cevabı geri döndürülüyor.
        private OpResult DoSale(ePayment.cc5payment cc5pay, string firmcode, string username, string password)
        {
            try
            {
                cc5pay.host = "https://sanalpos.denizbank.com.tr/servlet/cc5ApiServer";
                cc5pay.name = username;
                cc5pay.password = password;
                cc5pay.clientid = firmcode;

                cc5pay.orderresult = 0;
                cc5pay.currency = "949"; //currency is  949 for Turkish Lira.
                cc5pay.chargetype = "Auth";
                cc5pay.expmonth = this.CreditCardInformation.ExpireMonth;
                cc5pay.expyear = this.CreditCardInformation.ExpireYear;
                cc5pay.cardnumber = this.CreditCardInformation.CardNumber;
                cc5pay.cv2 = this.CreditCardInformation.ControlNumber.ToString();
                // An installment count of 1 is sent as an empty string, which means a single
                // payment.
                cc5pay.taksit = this.SalesInformation[0].Installment == 1 ? "" : this.SalesInformation[0].Installment.ToString(); //taksit number, left empty if it is not an installmented transaction.
                // The amount is sent as double.ToString() with any period turned into a comma.
                cc5pay.subtotal = controlTotal(this.SalesInformation[0].Total.ToString()); //Amount to be paid.
                cc5pay.oid = this.SalesInformation[0].OrderId; //make sure you produce different ids, since they are unique.

                string result = cc5pay.processorder();
                OpResult opResult = new OpResult();
                opResult.Result = result;
                opResult.OrderId = this.SalesInformation[0].OrderId;
                opResult.ErrorDetail = cc5pay.errmsg;
                opResult.ErrorCode = cc5pay.procreturncode;
                opResult.ApproveCode = cc5pay.transid;
                // The sale counts as approved only when the component reports "Approved" and
                // processorder returned "1". Any other pair takes the failure path.
                if (cc5pay.appr == "Approved" && result == "1")
                {
                    opResult.IsSuccessful = true;
                    opResult.AuthCode = cc5pay.code;
                    opResult.RefNo = cc5pay.refno;
                }
                else
                {
                    opResult.IsSuccessful = false;
                    opResult.ErrorDetail = cc5pay.errmsg;
                    opResult.ErrorCode = cc5pay.procreturncode;
                    opResult.ApproveCode = cc5pay.transid;

                    // Any extra text the component returned is appended to the error message in
                    // parentheses.
                    if (cc5pay.ExtraDoc != null)
                    {
                        if (cc5pay.ExtraDoc.InnerText != null && cc5pay.ExtraDoc.InnerText != string.Empty)
                        {
                            opResult.ErrorDetail = opResult.ErrorDetail + " (" + cc5pay.ExtraDoc.InnerText + " )";
                        }
                    }
                }
                return opResult;
            }
            catch (Exception ex)
            {
                // Any exception is logged and turns into a null result, so callers must check for
                // null.
                EventLogger.Log("BankPosOperation-DenizbankSalesTransaction-DoSale hata olustu", ex);
                return null;
            }
        }

        /// <summary>
        /// Replaces periods with commas, so "12.5" becomes "12,5". A string that already uses a
        /// comma, or has no fraction, is returned unchanged. The input comes from
        /// double.ToString(), so which form arrives depends on the current culture.
        /// </summary>
        private string controlTotal(string price)
        {
            if (price.Contains("."))
                return price.Replace(".", ",");
            else
                return price;
        }

        public override void SaveApprovementInformation(SaleUtility.OpResult opResult)
        {

        }
    }
}
