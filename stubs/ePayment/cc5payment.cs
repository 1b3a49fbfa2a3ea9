// Stand-in for the banks' cc5 virtual POS component (ePayment.dll), which can't be had here. It checks
// the order it is given and answers it as declined; it never connects to the host it is given.
using System;
using System.Text.RegularExpressions;
using System.Xml;

namespace ePayment
{
    public class cc5payment
    {
        /// <summary>
        /// Only a test sets this, to have its orders approved; otherwise every order is declined.
        /// </summary>
        public static bool ApproveForTests;

        public string host { get; set; }
        public string name { get; set; }
        public string password { get; set; }
        public string clientid { get; set; }
        public int orderresult { get; set; }
        public string currency { get; set; }
        public string chargetype { get; set; }
        public string expmonth { get; set; }
        public string expyear { get; set; }
        public string cardnumber { get; set; }
        public string cv2 { get; set; }
        public string taksit { get; set; }
        public string subtotal { get; set; }
        public string oid { get; set; }

        public string appr { get; private set; }
        public string code { get; private set; }
        public string refno { get; private set; }
        public string transid { get; private set; }
        public string procreturncode { get; private set; }
        public string errmsg { get; private set; }
        public string err { get; private set; }
        public XmlDocument ExtraDoc { get; private set; }

        /// <summary>
        /// Answers "1" once the order is processed; appr then tells Approved, Declined or Error.
        /// </summary>
        public string processorder()
        {
            string fault = check();
            transid = DateTime.Now.ToString("yyMMddHHmmssfff");
            if (fault != null)
            {
                appr = "Error";
                procreturncode = "99";
                errmsg = fault;
            }
            else if (!ApproveForTests)
            {
                appr = "Declined";
                procreturncode = "05";
                errmsg = "Declined at " + host + " (amount " + subtotal + ")";
            }
            else
            {
                appr = "Approved";
                procreturncode = "00";
                // Code and refno are made up here, from a hash of oid, cardnumber and subtotal and
                // from the clock-based transid, whereas the real component reports the values the
                // bank's host answers with.
                code = (Math.Abs((oid + cardnumber + subtotal).GetHashCode()) % 1000000).ToString("D6");
                refno = transid.Substring(2, 12);
            }
            err = procreturncode;
            return "1";
        }

        private string check()
        {
            Uri uri;
            if (!Uri.TryCreate(host, UriKind.Absolute, out uri) || uri.Scheme != Uri.UriSchemeHttps)
                return "host is not an https address: " + host;
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(clientid))
                return "name, password and clientid are required";
            if (chargetype != "Auth" || !Regex.IsMatch(currency ?? "", @"^\d{3}$"))
                return "unsupported chargetype or currency: " + chargetype + " " + currency;
            if (!Regex.IsMatch(cardnumber ?? "", @"^\d{12,19}$"))
                return "invalid card number";
            if (!Regex.IsMatch(expmonth ?? "", @"^(0?[1-9]|1[0-2])$") || !Regex.IsMatch(expyear ?? "", @"^(\d{2}|\d{4})$"))
                return "invalid expiry date: " + expmonth + "/" + expyear;
            if (!Regex.IsMatch(cv2 ?? "", @"^\d{3,4}$"))
                return "invalid cv2";
            if (!Regex.IsMatch(subtotal ?? "", @"^\d+([.,]\d{1,2})?$") || Regex.IsMatch(subtotal, @"^[0.,]+$"))
                return "invalid amount: " + subtotal;
            if (!Regex.IsMatch(taksit ?? "", @"^(\d{1,2})?$"))
                return "invalid taksit: " + taksit;
            if (string.IsNullOrEmpty(oid) || oid.Length > 64)
                return "invalid oid: " + oid;
            return null;
        }
    }
}
