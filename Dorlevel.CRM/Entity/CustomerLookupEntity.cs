using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// The customer fields that pickers and lists show. ExternalRef is the customer's code in the ERP.
    /// </summary>
    public class CustomerLookupEntity : NEntity
    {
        public virtual int Code { get; set; }

        public virtual int CustomerId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual string Name { get; set; }
        public virtual string ExternalRef { get; set; }
        public virtual string Description { get; set; }
        public virtual int? CityId { get; set; }
        public virtual string Phone { get; set; }
        public virtual string Phone2 { get; set; }
        public virtual string Email { get; set; }
        public virtual string Email2 { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
