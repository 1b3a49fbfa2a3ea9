/*
 * Holds a product with its list price and currency. ProductId reads and writes Code, so both
 * always name the same product.
 */
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A product with its list price. ExternalRef is the product's code in the ERP.
    /// </summary>
    public class ProductSimpleEntity : NEntity
    {
        public virtual int Code { get; set; }

        public virtual int ProductId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual string Name { get; set; }
        public virtual string ProductName { get; set; }
        public virtual string ProductShortName { get; set; }
        public virtual string Description { get; set; }
        public virtual string ExternalRef { get; set; }
        /// <summary>
        /// Null when no price is set, which is distinct from 0. The price's currency is CurrencyId
        /// and Currency, which are separate auto-properties and do not update each other.
        /// </summary>
        public virtual double? ListPrice { get; set; }
        public virtual int? CurrencyId { get; set; }
        public virtual CurrencyEntity Currency { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
