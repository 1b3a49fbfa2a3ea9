using System.Collections.Generic;

namespace Dorlevel.Framework.Mail.Common
{
    /// <summary>
    /// The parts of a mail to send.
    /// </summary>
    public class MailInfo
    {
        public bool IsHtml { get; set; }

        public string From { get; set; }

        public List<string> ToRecipients { get; set; }

        public List<string> CcRecipients { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }
    }
}
