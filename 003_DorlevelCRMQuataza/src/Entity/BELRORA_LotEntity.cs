using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Lot size of a product: order quantities are whole multiples of Lot.
    /// </summary>
    public class BELRORA_LotEntity : NEntity
    {
        public override string EID
        {
            get { return ProductId.ToString(); }
        }

        public virtual int ProductId { get; set; }

        public virtual double Lot { get; set; }
    }
}
