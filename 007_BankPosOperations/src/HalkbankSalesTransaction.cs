/*
 * Sends a card sale through the ePayment cc5payment component and converts the component's fields
 * into an OpResult. DoSalesTransaction creates the component and stores card and sale data in the
 * inherited fields. DoSale then copies those values onto the component, calls processorder once
 * and reads the outcome. Exceptions are logged and give a null result.
 */
using System;
using ePayment;
using SaleUtility;

namespace BankPosOperations
{
    public class HalkbankSalesTransaction : SalesTransaction
    {
        private void setCreditCardInformation(string cardNumber, string expireMonth, string expireYear, string controlId)
        {
            this.CreditCardInformation = new CreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
        }
        private void setSalesInformation(string orderId, int installmentCount, double totalPrice)
        {
            // The order ID is zero-padded on the left to 24 characters. Clearing the list keeps
            // exactly one entry, which DoSale reads at index 0.
            SalesInformation info = new SalesInformation(BankOpLib.FillCharPrefix(orderId, 24, '0'), installmentCount, totalPrice);
            this.SalesInformation.Clear();
            this.SalesInformation.Add(info);
        }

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
                // The caller's username, password and firmcode map onto name, password and
                // clientid. The host is fixed in code, unlike the Garanti class, which reads an
                // app setting.
                cc5pay.host = "https://testvpos.est.com.tr/servlet/cc5ApiServer";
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
                cc5pay.taksit = this.SalesInformation[0].Installment == 1 ? "" : this.SalesInformation[0].Installment.ToString(); //taksit number, left empty if it is not an installmented transaction.
                // The total passes through double.ToString under the current culture and then
                // controlTotal, so 125.5 is sent as "125,5".
                cc5pay.subtotal = controlTotal(this.SalesInformation[0].Total.ToString()); //Amount to be paid.
                cc5pay.oid = this.SalesInformation[0].OrderId; //make sure you produce different ids, since they are unique.



                string result = cc5pay.processorder();
                OpResult opResult = new OpResult();
                opResult.Result = result;
                opResult.OrderId = this.SalesInformation[0].OrderId;
                // Error fields and the transaction ID are filled on every outcome, so a successful
                // result can still carry whatever errmsg the component returned.
                opResult.ErrorDetail = cc5pay.errmsg;
                opResult.ErrorCode = cc5pay.procreturncode;
                opResult.ApproveCode = cc5pay.transid;
                // Success needs both an "Approved" status and a processorder result of "1". Either
                // one alone leaves IsSuccessful false.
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

                    if (cc5pay.ExtraDoc != null)
                    {
                        if (cc5pay.ExtraDoc.InnerText != null && cc5pay.ExtraDoc.InnerText != string.Empty)
                        {
                            // Extra response text is appended in parentheses, so "msg" and
                            // "detail" give "msg (detail )".
                            opResult.ErrorDetail = opResult.ErrorDetail + " (" + cc5pay.ExtraDoc.InnerText + " )";
                        }
                    }
                }
                return opResult;

            }
            catch (Exception ex)
            {
                EventLogger.Log("BankPosOperation-HalkbankSalesTransaction-DoSale hata olustu", ex);
                // A null return means the component threw, so callers must check for null before
                // reading the result.
                return null;
            }

        }

        private string controlTotal(string price)
        {
            // Only the decimal point is replaced with a comma. A string without a dot, such as
            // "125", is returned unchanged.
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
