// Stand-in for two banks' virtual POS gateways that can't be reached here: Garanti's GVPS (a form field
// data=<GVPSRequest> posted to .../VPServlet) and Bank Asya's sposnet (GET .../sposnet.aspx?prmstr=<ePaymentMsg>).
// It listens on 127.0.0.1, checks each sale and answers it in the gateway's reply format as declined.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace BankGateway
{
    public class Gateway
    {
        /// <summary>
        /// Only a test sets this, to have its sales approved; otherwise every sale is declined.
        /// </summary>
        public static bool ApproveForTests;

        private readonly HttpListener listener = new HttpListener();

        public Gateway(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(serve, null);
        }

        public void Stop()
        {
            listener.Close();
        }

        private void serve(IAsyncResult asyncResult)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(asyncResult);
            }
            catch (Exception)
            {
                // The listener was stopped.
                return;
            }
            listener.BeginGetContext(serve, null);

            using (HttpListenerResponse response = context.Response)
            {
                string path = context.Request.Url.AbsolutePath;
                byte[] body;
                if (path.EndsWith("/VPServlet"))
                {
                    string form = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    body = Encoding.UTF8.GetBytes(garanti(path, WebUtility.UrlDecode(form.StartsWith("data=") ? form.Substring(5) : form)));
                }
                else if (path.EndsWith("/sposnet.aspx"))
                {
                    body = Encoding.GetEncoding("ISO-8859-9").GetBytes(asya(context.Request.QueryString["prmstr"]));
                }
                else
                {
                    response.StatusCode = 404;
                    return;
                }
                response.ContentType = "text/xml";
                response.OutputStream.Write(body, 0, body.Length);
            }
        }

        private static XElement parse(string xml)
        {
            try
            {
                return XElement.Parse(xml ?? "");
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// A real gateway gets its auth codes from the bank. Here the code is six digits taken from
        /// the hash of the request text.
        /// </summary>
        private static string authCode(string text)
        {
            return (Math.Abs(text.GetHashCode()) % 1000000).ToString("D6");
        }

        /// <summary>
        /// Answers a GVPSRequest with a GVPSResponse: ReasonCode 00 approved, 05 declined, 99 refused.
        /// </summary>
        private static string garanti(string path, string data)
        {
            XElement request = parse(data) ?? new XElement("GVPSRequest");
            Func<string, string, string> value = (parent, name) => (string)request.Element(parent)?.Element(name) ?? "";
            string amount = value("Transaction", "Amount");
            string fault = null;
            // Only the form of the fields is checked here. The real GVPS also verifies HashData
            // against the request and the terminal, which this stub never does.
            if (!request.HasElements)
                fault = "request is not a GVPSRequest";
            else if (value("Terminal", "ProvUserID") == "" || value("Terminal", "ID") == "" || value("Terminal", "MerchantID") == "")
                fault = "ProvUserID, terminal ID and MerchantID are required";
            else if (!Regex.IsMatch(value("Terminal", "HashData"), "^[0-9A-F]{40}$"))
                fault = "invalid HashData";
            else if (!Regex.IsMatch(value("Card", "Number"), @"^\d{12,19}$") || !Regex.IsMatch(value("Card", "CVV2"), @"^\d{3,4}$"))
                fault = "invalid card number or CVV2";
            else if (!Regex.IsMatch(value("Card", "ExpireDate"), @"^(0[1-9]|1[0-2])\d{2}$"))
                fault = "invalid ExpireDate (MMYY): " + value("Card", "ExpireDate");
            else if (value("Order", "OrderID") == "" || value("Transaction", "Type") != "sales")
                fault = "OrderID or sales type missing";
            else if (!Regex.IsMatch(amount, @"^0*[1-9]\d*$") || !Regex.IsMatch(value("Transaction", "CurrencyCode"), @"^\d{3}$")
                || !Regex.IsMatch(value("Transaction", "InstallmentCnt"), @"^\d*$"))
                fault = "invalid Amount (in kurus), CurrencyCode or InstallmentCnt: " + amount;

            // A sale that passes every check is still declined unless ApproveForTests is set,
            // where the real gateway would pass it on for authorisation.
            bool approved = fault == null && ApproveForTests;
            return new XElement("GVPSResponse",
                new XElement("Order", new XElement("OrderID", value("Order", "OrderID"))),
                new XElement("Transaction",
                    new XElement("Response",
                        new XElement("Source", "GVPS"),
                        new XElement("Code", approved ? "00" : "92"),
                        new XElement("ReasonCode", fault != null ? "99" : approved ? "00" : "05"),
                        new XElement("Message", approved ? "Approved" : "Declined"),
                        new XElement("ErrorMsg", approved ? "" : fault ?? "Declined at " + path + " (amount " + amount + ")")),
                    new XElement("RetrefNum", approved ? DateTime.Now.ToString("yyMMddHHmmss") : ""),
                    new XElement("AuthCode", approved ? authCode(data) : ""))).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Answers an ePaymentMsg sale with its TrnxCommon and a HostResponse: ResultCode 0000
        /// approved, 0005 declined, or the code of the refused field.
        /// </summary>
        private static string asya(string prmstr)
        {
            XElement request = parse(prmstr);
            XElement operation = request?.Element("Operation");
            XElement opData = operation?.Element("OpData");
            XElement trnx = opData?.Element("ActionInfo")?.Element("TrnxCommon");
            XElement amount = trnx?.Element("AmountInfo");
            XElement installment = opData?.Element("ActionInfo")?.Element("PaymentTypeInfo")?.Element("InstallmentInfo");
            XElement merchant = opData?.Element("MerchantInfo");
            XElement pan = opData?.Element("PANInfo");
            Func<XElement, string, string> value = (element, name) => (string)element?.Attribute(name) ?? "";

            string code;
            // The merchant id and password only have to be present here; the real sposnet also
            // checks them against the merchant.
            if (request == null)
                code = "9999";
            else if ((string)operation?.Attribute("ActionType") != "Sale")
                code = "1055";
            else if (value(merchant, "MerchantId") == "" || value(merchant, "MerchantPassword") == "" || value(trnx, "TrnxID") == "")
                code = "7000";
            else if (!Regex.IsMatch(value(amount, "Amount"), @"^\d+\.\d{2}$") || !Regex.IsMatch(value(amount, "Currency"), @"^\d{3}$")
                || !Regex.IsMatch(value(installment, "NumberOfInstallments"), @"^\d{1,2}$"))
                code = "6103";
            else if (!Regex.IsMatch(value(pan, "PAN"), @"^\d{12,19}$"))
                code = "1051";
            else if (!Regex.IsMatch(value(pan, "ExpiryDate"), @"^20\d{2}(0[1-9]|1[0-2])$"))
                code = "1052";
            else if (!Regex.IsMatch(value(pan, "CVV2"), @"^\d{3,4}$"))
                code = "1050";
            else
                code = ApproveForTests ? "0000" : "0005";

            bool approved = code == "0000";
            return new XElement("ePaymentMsg", new XAttribute("VersionInfo", "2.0"), new XAttribute("TT", "Response"),
                new XElement("Operation", new XAttribute("ActionType", "Sale"),
                    new XElement("OpData",
                        new XElement("ActionInfo", trnx,
                            new XElement("HostResponse",
                                new XAttribute("ResultCode", code),
                                new XAttribute("AuthCode", approved ? authCode(prmstr) : ""),
                                new XAttribute("HostRefNo", approved ? DateTime.Now.ToString("yyMMddHHmmss") : "")))))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
