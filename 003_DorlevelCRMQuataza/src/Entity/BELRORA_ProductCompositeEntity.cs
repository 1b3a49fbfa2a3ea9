using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Product with its extension row and the customer's discounts and due days from the SAP
    /// conditions.
    /// </summary>
    public class BELRORA_ProductCompositeEntity : IModel
    {
        public virtual ProductSimpleEntity Product { get; set; }
        public virtual BELRORA_ProductExtEntity ProductExt { get; set; }

        public virtual double? StandardDiscount { get; set; }
        public virtual double? ExtraDiscount { get; set; }
        public virtual double? PremiumDiscount { get; set; }
        public virtual int DueDays { get; set; }
    }
}
