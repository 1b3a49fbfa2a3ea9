/*
 * Sends a card sale to the Garanti virtual POS as an XML request posted over HTTP and maps the XML
 * reply onto an OpResult. DoSalesTransaction first stores the card and sale data in the inherited
 * fields. DoSale then reads the single SalesInformation entry, computes a two-stage SHA1 hash from
 * the provision password, terminal ID, order, card number and amount, and embeds it in the
 * request. A reason code of "00" marks success, and any exception, including a missing response
 * node, is logged and turns into a null result.
 */
using System;
using System.Text;
using SaleUtility;
using System.Net;
using System.Xml;
using System.IO;
using System.Security.Cryptography;

namespace BankPosOperations
{
    public class GarantiSalesTransactionNew : SalesTransaction
    {
        private void setCreditCardInformation(string cardNumber, string expireMonth, string expireYear, string controlId)
        {
            this.CreditCardInformation = new CreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
        }

        private void setSalesInformation(string orderId, int installmentCount, double totalPrice)
        {
            // The order ID is left-padded with zeros to 24 characters. The list is cleared first,
            // so DoSale can always read index 0 as the current sale.
            SalesInformation info = new SalesInformation(BankOpLib.FillCharPrefix(orderId, 24, '0'), installmentCount, totalPrice);
            this.SalesInformation.Clear();
            this.SalesInformation.Add(info);
        }

        public override OpResult DoSalesTransaction(string cardNumber, string expireMonth, string expireYear, string controlId, string orderId, int installmentCount, double totalPrice, string firmcode, string username, string password, string terminalID)
        {
            setCreditCardInformation(cardNumber, expireMonth, expireYear, controlId);
            setSalesInformation(orderId, installmentCount, totalPrice);
            return DoSale(terminalID, firmcode, username, password);
        }

        /// <summary>
        /// Yapılacak satışla ilgili bilgilerin bankaya iletilmesini sağlayan metot.
        /// </summary>
        /// <param name="terminalID"></param>TerminalId
        /// <param name="firmcode"></param>MerchantId
        /// <param name="username"></param>Name
        /// <param name="password"></param>Password
        /// <returns></returns>Bankanın cevabı geri döndürülüyor.
        private OpResult DoSale(string terminalID, string firmcode, string username, string password)
        {
            string Mode = "PROD";
            string Version = "v0.01";
            string Terminalid = terminalID;
            // The nine-digit padded terminal ID is used only inside HashSource, while the request
            // body and HashData use the terminal ID as passed. For example, "1234567" becomes
            // "001234567".
            string StrTerminalid_ = BankOpLib.FillCharPrefix(Terminalid, 9, '0');
            string ProvUserID = username;
            string ProvisionPassword = password;
            string UserID = username;
            string MerchantID = firmcode;
            string IPAddress = "127.0.0.1";
            string EmailAddress = "";
            string OrderID = this.SalesInformation[0].OrderId;
            string Number = this.CreditCardInformation.CardNumber;
            // Month and year are concatenated in that order, so "MM" and "YY" give "MMYY".
            string ExpireDate = this.CreditCardInformation.ExpireMonth + this.CreditCardInformation.ExpireYear;
            string CVV2 = this.CreditCardInformation.ControlNumber;
            // The same amount string goes into both HashData and the Amount element, so the two
            // must stay identical.
            string Totalamount = controlTotal(this.SalesInformation[0].Total.ToString());
            string Type = "sales";
            // PROD Ortamında gerçek transaction için bu para birimi
            // TL cinsinden yapılacak satış işlemleri için 949'dur.
            // Amerikan Doları için 840'dır.
            string CurrencyCode = "949";//TL

            //0: Belirsiz, 1: Kart Bulunmakta, 2: Bulunmamakta
            string CardPresent = "0";

            //(SATIŞ W/O KRPTOGRAFİ!!!! Bu konum her zaman N olmalıdır)
            string Motoind = "N";
            // An installment count of 1 is sent as an empty InstallmentCnt element, and any other
            // count, such as 3, is sent as "3".
            string InstallmentCnt = this.SalesInformation[0].Installment == 1 ? "" : this.SalesInformation[0].Installment.ToString();
            // ConfigurationManager returns null for a missing key, so the built-in endpoint is
            // used only when GarantiVposUrl is not set.
            string url = System.Configuration.ConfigurationManager.AppSettings["GarantiVposUrl"] ?? "https://sanalposprov.garanti.com.tr/VPServlet";

            // Bankaya iletmeden önce  SHA1 ve Hexaya çevriliyor pass ve terminalid birleştiriliyor
            string HashSource = GetSHA1(ProvisionPassword + StrTerminalid_).ToUpper();

            // Bankaya iletmeden önce  SHA1 ve Hexaya çevriliyor orderid, terminalid, card numberi, totalamount ve yukarıda ki işlemi hash ediyor
            string HashData = GetSHA1(OrderID + Terminalid + Number + Totalamount + HashSource).ToUpper();

            // Bankaya iletiliyor.
            string message = null;

            // HashSource is the uppercase SHA1 hex of the password plus the padded terminal ID.
            // HashData hashes the order ID, raw terminal ID, card number, amount and HashSource in
            // that order, so changing any field, its padding or the order changes the digest.
            message = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
                + "<GVPSRequest>"

           + "<Mode>" + Mode + "</Mode>"
           + "<Version>" + Version + "</Version>"

           + "<Terminal>"

           + "<ProvUserID>" + ProvUserID + "</ProvUserID>"
           + "<HashData>" + HashData + "</HashData>"
           + "<UserID>" + UserID + "</UserID>"

           + "<ID>" + Terminalid + "</ID>"
           + "<MerchantID>" + MerchantID + "</MerchantID>"

           + "</Terminal>"


           + "<Customer>"

           + "<IPAddress>" + IPAddress + "</IPAddress>"
           + "<EmailAddress>" + EmailAddress + "</EmailAddress>"

           + "</Customer>"


           + "<Card>"

           + "<Number>" + Number + "</Number>"
           + "<ExpireDate>" + ExpireDate + "</ExpireDate>"
           + "<CVV2>" + CVV2 + "</CVV2>"

           + "</Card>"

           + "<Order>"

           + "<OrderID>" + OrderID + "</OrderID>"
           + "<GroupID></GroupID>"
           + "<Description></Description>"

           + " </Order>"

           + "<Transaction>"

           + "<Type>" + Type + "</Type>"
           + "<InstallmentCnt>" + InstallmentCnt + "</InstallmentCnt>"
           + "<Amount>" + Totalamount + "</Amount>"
           + "<CurrencyCode>" + CurrencyCode + "</CurrencyCode>"
           + "<CardholderPresentCode>" + CardPresent + "</CardholderPresentCode>"
           + "<MotoInd>" + Motoind + "</MotoInd>"

           + "</Transaction>"

           + "</GVPSRequest>";

            WebRequest wrequest = null;
            Stream dataStream = null;
            WebResponse wresponse = null;
            StreamReader reader = null;
            try
            {
                // The whole XML document is sent as the value of a single form field named data.
                string postData = "data=" + message;
                wrequest = WebRequest.Create(url);

                wrequest.Method = "POST";

                byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(postData);

                wrequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength is the UTF-8 byte count rather than the character count, so it
                // matches what is written to the request stream.
                wrequest.ContentLength = byteArray.Length;

                dataStream = wrequest.GetRequestStream();

                dataStream.Write(byteArray, 0, byteArray.Length);

                // The request stream is closed before GetResponse. The variable is then reused for
                // the response stream, so finally closes whichever stream is current.
                dataStream.Close();

                wresponse = wrequest.GetResponse();

                dataStream = wresponse.GetResponseStream();

                reader = new System.IO.StreamReader(dataStream);

                string responseData = reader.ReadToEnd();
                string resultresponse = responseData;
                XmlDocument xmldoc = new XmlDocument();
                // With XmlResolver set to null, LoadXml does not fetch external DTDs or entities
                // referenced by the response.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(resultresponse);
                XmlElement responseReasonCode = xmldoc.SelectSingleNode("//GVPSResponse/Transaction/Response/ReasonCode") as XmlElement;
                XmlElement responseReasonMessage = xmldoc.SelectSingleNode("//GVPSResponse/Transaction/Response/Message") as XmlElement;
                XmlElement errorMessage = xmldoc.SelectSingleNode("//GVPSResponse/Transaction/Response/ErrorMsg") as XmlElement;
                OpResult opResult = new OpResult();
                // SelectSingleNode returns null when a path is absent. A reply missing Message,
                // ReasonCode, AuthCode, RetrefNum, ErrorMsg or Code therefore throws on InnerText
                // and ends in the catch, which returns null.
                opResult.Result = xmldoc.SelectSingleNode("//GVPSResponse/Transaction/Response/Message").InnerText;
                opResult.OrderId = this.SalesInformation[0].OrderId;
                opResult.ErrorCode = responseReasonCode.InnerText;
                opResult.ApproveCode = responseReasonCode.InnerText;
                // Only reason code "00" counts as success. On failure, ErrorDetail is filled and
                // the Code element overwrites the reason code placed in ErrorCode above.
                if (responseReasonCode.InnerText == "00")
                {
                    opResult.IsSuccessful = true;
                    opResult.AuthCode = xmldoc.SelectSingleNode("//GVPSResponse/Transaction/AuthCode").InnerText;
                    opResult.RefNo = xmldoc.SelectSingleNode("//GVPSResponse/Transaction/RetrefNum").InnerText;
                }
                else
                {
                    opResult.IsSuccessful = false;
                    opResult.ErrorDetail = xmldoc.SelectSingleNode("//GVPSResponse/Transaction/Response/ErrorMsg").InnerText;
                    opResult.ErrorCode = xmldoc.SelectSingleNode("//GVPSResponse/Transaction/Response/Code").InnerText;
                }

                return opResult;
            }
            catch (Exception ex)
            {
                EventLogger.Log("BankPosOperation-GarantiSalesTransaction-DoSale hata olustu", ex);
                return null;
            }
            finally
            {
                wrequest = null;
                // At this point dataStream holds the response stream, or the request stream if an
                // exception came earlier. Closing a stream that is already closed is allowed.
                if (dataStream != null)
                {
                    dataStream.Close();
                    dataStream.Dispose();
                }
                if (wresponse != null)
                    wresponse.Close();
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
            }
        }

        private string controlTotal(string price)
        {
            // ConvertPrice is given two decimals. Dots then become commas and every comma is
            // removed, so a price string such as "12.50" ends as "1250". Parsing and the earlier
            // ToString both use the current culture.
            price = CCCF.ConvertPrice(Convert.ToDouble(price), 2);
            if (price.Contains("."))
                price = price.Replace(".", ",");
            price = price.Replace(",", "");

            return price;
        }

        public override void SaveApprovementInformation(SaleUtility.OpResult opResult)
        {

        }

        private string GetSHA1(String SHA1Data)
        {
            SHA1 sha = new SHA1CryptoServiceProvider();
            string hashData = SHA1Data;
            // The text is encoded with the ISO-8859-9 code page before hashing, so each character
            // becomes a single byte of that code page.
            byte[] HashDataBytes = Encoding.GetEncoding("ISO-8859-9").GetBytes(hashData);  //data turn bytes
            byte[] HashValue = sha.ComputeHash(HashDataBytes);                             //sha data
            return GetHexaDecimal(HashValue);
        }

        private string GetHexaDecimal(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                // Width 2 pads a one-digit value with a space, which is then turned into zero:
                // byte 10 gives " a", then "0a". The output is lowercase, and callers uppercase
                // it.
                hex.Append(string.Format("{0,2:x}", bytes[i]).Replace(" ", "0"));
            }
            return hex.ToString();
        }
    }
}
