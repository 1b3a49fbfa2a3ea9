using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A customer on a call list, with the phones and e-mail to reach it.
    /// </summary>
    public class ContactListItemEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int ListId { get; set; }
        public virtual int? CustomerId { get; set; }
        public virtual string Description { get; set; }
        public virtual string Phone1 { get; set; }
        public virtual string Phone2 { get; set; }
        public virtual string Email { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
