/*
 * Wraps a System.Net.Mail SmtpClient behind factory methods and a set of Send overloads. Every
 * overload funnels into the array-based one, which builds one HTML MailMessage per call and sends
 * it synchronously. The wrapper owns the client and disposes it in Dispose.
 */
using System.Net.Mail;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Lib
{
    public class WSmtpClient : System.IDisposable
    {
        private System.Net.Mail.SmtpClient _smtpClient;

        private WSmtpClient(System.Net.Mail.SmtpClient smtpClient)
        {
            _smtpClient = smtpClient;
        }

        /// <summary>
        /// Uses SmtpClient's parameterless constructor, so host, port and credentials come from the
        /// application's mail configuration.
        /// </summary>
        public static WSmtpClient New()
        {
            return new WSmtpClient(new System.Net.Mail.SmtpClient());
        }

        public static WSmtpClient New(string host, int port, string userName, string password, bool enableSsl)
        {
            return new WSmtpClient(new System.Net.Mail.SmtpClient
            {
                Host = host,
                Port = port,
                Credentials = new System.Net.NetworkCredential(userName, password),
                EnableSsl = enableSsl
            });
        }

        public void Send(string from, 
            string to, 
            string subject, 
            string body)
        {
            Send(from, new string[] { to }, subject, body, null);
        }

        public void Send(string from, 
            string to, 
            string subject,
            string body, 
            System.Net.Mail.Attachment attachment)
        {
            Send(from, new string[] { to }, subject, body, new Attachment[] { attachment });
        }

        public void Send(string from, 
            string to, 
            string subject, 
            string body, 
            Attachment[] attachments)
        {
            Send(from, new string[] { to }, subject, body, attachments);
        }

        public void Send(string from, 
            string[] to, 
            string subject, 
            string body, 
            Attachment[] attachments,
            string[] cc = null)
        {
            // The message is disposed after sending, and disposing a MailMessage also disposes the
            // attachments passed in.
            using (var message = new System.Net.Mail.MailMessage())
            {
                message.From = new System.Net.Mail.MailAddress(from);
                // Each recipient string is added as given; to must not be null, while cc and
                // attachments may be null and are then skipped.
                foreach (string u in to)
                    message.To.Add(u);
                if (cc.Assigned())
                {
                    foreach (string u in cc)
                        message.CC.Add(u);
                }

                message.Subject = subject;
                message.Body = body;
                // Bodies are always sent as HTML.
                message.IsBodyHtml = true;

                if (attachments.Assigned())
                {
                    foreach (System.Net.Mail.Attachment attachment in attachments)
                        message.Attachments.Add(attachment);
                }

                _smtpClient.Send(message);
            }
        }

        public void Dispose()
        {
            if (_smtpClient.Assigned())
                _smtpClient.Dispose();
        }

    }
}
