using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Links a customer to one customer it may have goods delivered to.
    /// </summary>
    public class BELRORA_DeliveryCustomerEntity : NEntity
    {
        public override string EID
        {
            get { return Id.ToString(); }
        }

        public virtual int Id { get; set; }

        public virtual int? CustomerId { get; set; }

        public virtual int? DeliveryCustomerId { get; set; }

        public virtual CustomerLookupEntity DeliveryCustomer { get; set; }
    }
}
