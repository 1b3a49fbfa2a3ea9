using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity.Channel
{
    /// <summary>
    /// A node of the sales channel tree (region, dealer, ...). An external node belongs to a
    /// customer (a dealer signing in); its parent is the region above it.
    /// </summary>
    public class NodeEntity : NEntity
    {
        public virtual int Code { get; set; }

        public virtual int NodeId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual string Name { get; set; }
        public virtual string NodeDesc { get; set; }
        public virtual int? AccountId { get; set; }
        public virtual int? NodeTypeId { get; set; }
        public virtual int? ParentId { get; set; }
        public virtual bool? IsExternal { get; set; }
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
