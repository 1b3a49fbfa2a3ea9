using System.Collections.Generic;
using System.Web;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Channel;

namespace Dorlevel.CRM.Lib
{
    /// <summary>
    /// Who is signed in, kept in the HTTP session: sign-in fills it from the party, its account,
    /// node (with the node's customer) and the default currency.
    /// </summary>
    public class LogonDetail
    {
        private const string SessionKey = "Dorlevel.CRM.LogonDetail";

        /// <summary>
        /// The session's detail, made empty on first use.
        /// </summary>
        public static LogonDetail Current
        {
            get
            {
                var session = HttpContext.Current.Session;
                var detail = session[SessionKey] as LogonDetail;
                if (detail == null)
                {
                    detail = new LogonDetail { CustomParams = new Dictionary<string, object>() };
                    session[SessionKey] = detail;
                }
                return detail;
            }
        }

        public bool IsAuthenticated { get; set; }
        public int PartyId { get; set; }

        /// <summary>
        /// The party that signed in, while PartyId may be one it acts for.
        /// </summary>
        public int RealPartyId { get; set; }

        public string UserName { get; set; }
        public string Name { get; set; }
        public bool IsAdmin { get; set; }
        public bool IsTechnicalAdmin { get; set; }
        public bool GoogleUser { get; set; }
        public string EmailForMailBox { get; set; }
        public string ImagePath { get; set; }
        public string PartyExternalRef { get; set; }
        public byte Perspective { get; set; }
        public int AccountId { get; set; }
        public AccountEntity Account { get; set; }
        public int NodeId { get; set; }
        public NodeEntity Node { get; set; }
        public CurrencyEntity Currency { get; set; }

        /// <summary>
        /// Values that pages keep for the rest of the session.
        /// </summary>
        public Dictionary<string, object> CustomParams { get; set; }
    }
}
