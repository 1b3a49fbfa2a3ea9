/*
 * A customer record holding its ERP reference, a description, a phone and an embedded Address1
 * object. EID gives the Code as text.
 */
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A customer with its contact fields.
    /// </summary>
    public class CustomerSimpleEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }
        public virtual string ExternalRef { get; set; }
        public virtual string Description { get; set; }
        public virtual string Phone { get; set; }
        public virtual Address Address1 { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
