using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A person to contact, outside the customers (for example on a project).
    /// </summary>
    public class ContactEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }
        public virtual string Phone { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
