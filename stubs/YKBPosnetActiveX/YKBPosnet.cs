// Stand-in for the Yapi Kredi POSNET ActiveX component (YKBPosnetActiveX), which can't be had here. It
// checks the sale it is given and answers it as declined; it never connects to the host it is set to.
using System.Net;
using System.Text.RegularExpressions;

namespace YKBPosnetActiveX
{
    public interface YKBPosnetClass
    {
        void SetOwnIP(string ip);
        void SetHostIP(string ip);
        void SetPort(string port);
        void SetMid(string mid);
        void SetTid(string tid);
        string DoSaleTran(string cardNumber, string expireDate, string cvv2, string orderId, string amount, string currency, string installment, string extraCode, string extraAmount);
        string GetApprovedCode { get; }
        string GetAuthcode { get; }
        string GetResponseCode { get; }
        string GetResponseText { get; }
    }

    public class YKBPosnetClassClass : YKBPosnetClass
    {
        /// <summary>
        /// Only a test sets this, to have its sales approved; otherwise every sale is declined.
        /// </summary>
        public static bool ApproveForTests;

        private string ownIP, hostIP, port, mid, tid;

        public void SetOwnIP(string ip) { ownIP = ip; }
        public void SetHostIP(string ip) { hostIP = ip; }
        public void SetPort(string port) { this.port = port; }
        public void SetMid(string mid) { this.mid = mid; }
        public void SetTid(string tid) { this.tid = tid; }

        /// <summary>"1" approved, "0" declined, " " a faulty transaction.</summary>
        public string GetApprovedCode { get; private set; }
        public string GetAuthcode { get; private set; }
        public string GetResponseCode { get; private set; }
        public string GetResponseText { get; private set; }

        /// <summary>
        /// Returns "100" when the sale was processed, "0" when its values were refused.
        /// </summary>
        public string DoSaleTran(string cardNumber, string expireDate, string cvv2, string orderId, string amount, string currency, string installment, string extraCode, string extraAmount)
        {
            IPAddress address;
            int portNumber;
            string fault = null;
            if (!IPAddress.TryParse(hostIP, out address) || !int.TryParse(port, out portNumber) || string.IsNullOrEmpty(ownIP))
                fault = "invalid host, port or own address";
            else if (string.IsNullOrEmpty(mid) || string.IsNullOrEmpty(tid))
                fault = "mid and tid are required";
            else if (!Regex.IsMatch(cardNumber ?? "", @"^\d{12,19}$"))
                fault = "invalid card number";
            else if (!Regex.IsMatch(expireDate ?? "", @"^\d{2}(0[1-9]|1[0-2])$"))
                fault = "invalid expiry date (YYMM): " + expireDate;
            else if (!Regex.IsMatch(cvv2 ?? "", @"^\d{3,4}$"))
                fault = "invalid cvv2";
            else if (!Regex.IsMatch(orderId ?? "", @"^[0-9A-Za-z]{24}$"))
                fault = "order id must be 24 characters: " + orderId;
            else if (!Regex.IsMatch(amount ?? "", @"^0*[1-9]\d*$"))
                fault = "invalid amount (in kurus): " + amount;
            else if (currency != "YT" || !Regex.IsMatch(installment ?? "", @"^\d{2}$") || !Regex.IsMatch(extraCode + extraAmount, @"^\d*$"))
                fault = "invalid currency, installment or extra values";

            GetAuthcode = null;
            if (fault != null)
            {
                GetApprovedCode = " ";
                GetResponseCode = "0098";
                GetResponseText = fault;
                return "0";
            }
            if (ApproveForTests)
            {
                GetApprovedCode = "1";
                // The auth code here is six digits worked from a hash of the order id, card number
                // and amount, whereas the real component passes on the code the bank's host
                // returns.
                GetAuthcode = (System.Math.Abs((orderId + cardNumber + amount).GetHashCode()) % 1000000).ToString("D6");
                GetResponseCode = "0000";
                GetResponseText = "Approved";
            }
            else
            {
                GetApprovedCode = "0";
                GetResponseCode = "0005";
                GetResponseText = "Declined at " + hostIP + ":" + port + " (amount " + amount + ")";
            }
            return "100";
        }
    }
}
