using System;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A mail sent from the CRM. IsRead is set when the mail's image is loaded.
    /// </summary>
    public class MailMessageEntity : NEntity, IHaveStamp
    {
        public int Id { get; set; }
        public int? PartyId { get; set; }
        public string Header { get; set; }
        public string Context { get; set; }
        public string SenderMail { get; set; }
        public string RecepientMail { get; set; }
        public string Cc { get; set; }
        public bool? IsRead { get; set; }

        public DateTime? InsertDate { get; set; }
        public string InsertedBy { get; set; }
        public bool NoAutoStamp { get; set; }
        public DateTime? UpdateDate { get; set; }
        public string UpdatedBy { get; set; }

        public override string EID { get { return Id.ToString(); } }
    }
}
