using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity.Order
{
    /// <summary>
    /// A line of a CustomerOrderEntity. FxRate is the unit price in the product's own currency.
    /// </summary>
    public class OrderProductEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int OrderId { get; set; }
        public virtual int ProductId { get; set; }
        public virtual double Quantity { get; set; }
        public virtual double UnitPrice { get; set; }
        public virtual double NetPrice { get; set; }
        public virtual double FxRate { get; set; }
        public virtual double TotalAmount { get; set; }
        public virtual double FxTotalAmount { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
