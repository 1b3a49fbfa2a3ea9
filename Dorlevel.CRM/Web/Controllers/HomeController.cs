using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Enum;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.Common.Controllers
{
    /// <summary>
    /// The CRM's common services for the pages: the phone check and the mails sent from an
    /// account's SMTP server.
    /// </summary>
    public class HomeController : CRMController
    {
        private static readonly Regex phoneDigits = new Regex(@"^\+?\d{10,12}$");

        /// <summary>
        /// True when the phone is empty or a number of 10 to 12 digits (area code, with or without
        /// the leading 0 or +90), written with or without spaces, dashes, dots and parentheses.
        /// </summary>
        public static bool ControlPhoneNumber(string phone)
        {
            if (String.IsNullOrWhiteSpace(phone))
                return true;
            return phoneDigits.IsMatch(Regex.Replace(phone, @"[\s\-\.\(\)]", ""));
        }

        /// <summary>
        /// Keeps the message (MailMessageEntity) and sends it with the subject from the account's
        /// SMTP server: to RecepientMail and Cc (addresses separated by ";"), with the attachments
        /// and blind copies where given.
        /// </summary>
        public CRMNotificationResult SendMail(string subject, MailMessageEntity message, IEnumerable<Attachment> attachments, AccountEntity account, IEnumerable<string> bccRecipients)
        {
            using (var persister = new NPersister())
            {
                persister.Save(message);
                persister.Commit();
            }

            using (var mail = new MailMessage())
            {
                mail.From = new MailAddress(message.SenderMail);
                mail.Subject = subject;
                mail.Body = message.Context;
                mail.IsBodyHtml = true;
                AddAddresses(mail.To, message.RecepientMail);
                AddAddresses(mail.CC, message.Cc);
                if (bccRecipients != null)
                {
                    foreach (string recipient in bccRecipients)
                        mail.Bcc.Add(recipient);
                }
                if (attachments != null)
                {
                    foreach (Attachment attachment in attachments)
                        mail.Attachments.Add(attachment);
                }
                return Send(mail, account);
            }
        }

        /// <summary>
        /// Mails the party its new password.
        /// </summary>
        public static CRMNotificationResult SendPasswordReminderEMail(HttpRequestBase request, UrlHelper url, PartyEntity party, string password, LanguageTypeEnum language)
        {
            return SendToParty(party, LangCRM.Password.CrmLangTranslate() + ": " + password);
        }

        /// <summary>
        /// Mails the party the link of the page that gives it a new password (Account/ResetPassword
        /// with its user name encrypted).
        /// </summary>
        public static CRMNotificationResult SendPasswordReminderLinkEMail(HttpRequestBase request, UrlHelper url, PartyEntity party, LanguageTypeEnum language)
        {
            string link = url.Action("ResetPassword", "Account",
                new { langInfo = language == LanguageTypeEnum.English ? "1" : "0", userName = party.UserName.GetAes(true) },
                request.Url.Scheme);
            return SendToParty(party, "<a href=\"" + HttpUtility.HtmlAttributeEncode(link) + "\">" + HttpUtility.HtmlEncode(link) + "</a>");
        }

        private static CRMNotificationResult SendToParty(PartyEntity party, string body)
        {
            using (var mail = new MailMessage(party.Account.EmailForMailBox, party.EmailForMailBox))
            {
                mail.Subject = LangCRM.Password.CrmLangTranslate();
                mail.Body = body;
                mail.IsBodyHtml = true;
                return Send(mail, party.Account);
            }
        }

        private static CRMNotificationResult Send(MailMessage mail, AccountEntity account)
        {
            try
            {
                using (var smtp = new SmtpClient(account.SmtpHost, account.SmtpPort ?? 25))
                {
                    smtp.EnableSsl = account.SmtpSsl ?? false;
                    if (!String.IsNullOrEmpty(account.SmtpUser))
                        smtp.Credentials = new NetworkCredential(account.SmtpUser, account.SmtpPass.GetAes(false));
                    smtp.Send(mail);
                }
                return new CRMNotificationResult { Success = true };
            }
            catch (SmtpException)
            {
                return new CRMNotificationResult { Success = false };
            }
        }

        private static void AddAddresses(MailAddressCollection addresses, string list)
        {
            if (String.IsNullOrEmpty(list))
                return;
            foreach (string address in list.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                addresses.Add(address.Trim());
        }
    }
}
