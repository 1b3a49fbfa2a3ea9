using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A company using the CRM, with the SMTP settings its mails are sent with.
    /// </summary>
    public class AccountEntity : NEntity
    {
        public virtual int Code { get; set; }

        public virtual int AccountId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual string Name { get; set; }
        public virtual int CustomerId { get; set; }
        public virtual string EmailForMailBox { get; set; }
        public virtual string SmtpHost { get; set; }
        public virtual int? SmtpPort { get; set; }
        public virtual string SmtpUser { get; set; }

        /// <summary>
        /// AES-encrypted (CRMSecurity.GetAes).
        /// </summary>
        public virtual string SmtpPass { get; set; }

        public virtual bool? SmtpSsl { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
