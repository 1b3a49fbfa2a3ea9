/*
 * Sends a card sale through the YKB Posnet ActiveX component and converts its return values into
 * an OpResult. DoSalesTransaction creates the component and stores card and sale data in inherited
 * fields. DoSale configures the connection, formats amount, installment count and expiry date, and
 * makes one DoSaleTran call. It then reads the approval code, auth code and response fields.
 * Exceptions are logged and give a null result.
 */
using System;
using System.Collections.Generic;
using YKBPosnetActiveX;
using SaleUtility;

namespace BankPosOperations
{
    public class YKBSalesTransaction : SalesTransaction
    {
        private void setCreditCardInformation(string cardNumber, string expireMonth, string expireYear, string controlId)
        {
            this.CreditCardInformation = new CreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
        }

        private void setSalesInformation(string orderId, int installmentCount, double totalPrice)
        {
            SalesInformation info = new SalesInformation(BankOpLib.FillCharPrefix(orderId, 24, '0'), installmentCount, totalPrice);
            this.SalesInformation.Clear();
            this.SalesInformation.Add(info);
        }

        public override OpResult DoSalesTransaction(string cardNumber, string expireMonth, string expireYear, string controlId, string orderId, int installmentCount, double totalPrice, string firmcode, string username, string password, string terminalID)
        {
            YKBPosnetActiveX.YKBPosnetClass objYKB = new YKBPosnetClassClass();
            setCreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
            setSalesInformation(orderId, installmentCount, totalPrice);
            return DoSale(objYKB, firmcode, username, password);
        }

        /// <summary>
        /// Rounds the total to a whole number first, so 1998.9999999999998 becomes "1999". Any
        /// separator still present is cut as below. A whole number such as "1250" is returned as is.
        /// </summary>
        private string controlTotal(double totalPrice)
        {
            string strTotal = Math.Round(totalPrice, MidpointRounding.AwayFromZero).ToString();
            char yazilacakChar = '.';
            //virgullu oldğu zaman virgülden sonrasının silinmesine dikkat  edilir
            if (strTotal.Contains(","))
            {
                yazilacakChar = ',';
                // Remove keeps the separator itself and drops everything after it, so "12,5"
                // becomes "12,".
                strTotal = strTotal.Remove(strTotal.IndexOf(yazilacakChar) + 1, strTotal.Length - strTotal.IndexOf(yazilacakChar) - 1);
            }
            else if (strTotal.Contains("."))
            {
                yazilacakChar = '.';
                strTotal = strTotal.Remove(strTotal.IndexOf(yazilacakChar) + 1, strTotal.Length - strTotal.IndexOf(yazilacakChar) - 1);
            }
            return strTotal;
        }

        private string constructExpireDateString(string month, string year)
        {
            // Year comes before month, so "MM" and "YY" give "YYMM".
            return year + month;
        }

        private OpResult DoSale(YKBPosnetActiveX.YKBPosnetClass objYKB, string firmcode, string username, string password)
        {
            try
            {
                // The firmcode, username and password parameters go to SetOwnIP, SetMid and SetTid
                // respectively. The host and port are fixed here.
                objYKB.SetOwnIP(firmcode);
                objYKB.SetHostIP("193.254.228.100");
                objYKB.SetPort("2222");
                objYKB.SetMid(username);
                objYKB.SetTid(password);
                // The total is multiplied by 100 before rounding, so 19.99 is sent as "1999".
                string tutar = controlTotal(this.SalesInformation[0].Total * 100);
                string strTaksitSayisi = BankOpLib.FillCharPrefix(this.SalesInformation[0].Installment.ToString(), 2, '0');
                string orderId = BankOpLib.FillCharPrefix(this.SalesInformation[0].OrderId, 24, '0');
                // The count is zero-padded to two digits, so 3 gives "03". A single installment is
                // sent as "00" instead of "01".
                if (this.SalesInformation[0].Installment == 1)
                    strTaksitSayisi = "00";
                string retStr = objYKB.DoSaleTran(this.CreditCardInformation.CardNumber, constructExpireDateString(this.CreditCardInformation.ExpireMonth, this.CreditCardInformation.ExpireYear),
                        this.CreditCardInformation.ControlNumber.ToString(), orderId, tutar, "YT",
                        strTaksitSayisi, "00", "000000");

                OpResult opResult = new OpResult();
                //GetApprovedCode
                // Public method - “1” = Onay
                // “0” = Red
                // “2” = Referans
                // “ “ = Tranzaksiyon hatalı
                opResult.ApproveCode = objYKB.GetApprovedCode.Trim();
                opResult.OrderId = orderId;
                // Success needs the return string "100" and approve code "1". Otherwise ErrorCode
                // and ErrorDetail come from the response code and text, and IsSuccessful is not
                // set here.
                if (retStr == "100" && opResult.ApproveCode == "1")
                {
                    opResult.IsSuccessful = true;
                    opResult.AuthCode = objYKB.GetAuthcode;
                }
                else
                {
                    opResult.ErrorCode = objYKB.GetResponseCode;
                    opResult.ErrorDetail = objYKB.GetResponseText;
                }
                // Result holds the raw DoSaleTran return string in both outcomes.
                opResult.Result = retStr;
                return opResult;

            }
            catch (Exception ex)
            {
                EventLogger.Log("BankPosOperation-YKBSalesTransaction-DoSale hata olustu", ex);
                // Callers get null instead of an OpResult whenever the component throws.
                return null;
            }
        }

        public override void SaveApprovementInformation(SaleUtility.OpResult opResult)
        {

        }
    }
}
