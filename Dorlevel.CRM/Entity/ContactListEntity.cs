using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A call list; OwnerId is the party it belongs to.
    /// </summary>
    public class ContactListEntity : NEntity
    {
        public virtual int ListId { get; set; }
        public virtual string Name { get; set; }
        public virtual int? OwnerId { get; set; }

        public override string EID { get { return ListId.ToString(); } }
    }
}
