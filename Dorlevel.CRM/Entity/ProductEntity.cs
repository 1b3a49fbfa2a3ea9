/*
 * Holds a product's names, description, picture and VAT rate. ProductId reads and writes Code, so
 * both always hold the same id.
 */
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A product with its description, picture and VAT rate.
    /// </summary>
    public class ProductEntity : NEntity
    {
        public virtual int Code { get; set; }

        public virtual int ProductId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual string Name { get; set; }
        public virtual string ProductName { get; set; }
        public virtual string ExternalRef { get; set; }
        public virtual string Explanation { get; set; }
        public virtual string ImagePath { get; set; }
        /// <summary>
        /// VatRateId and VatRate are independent auto-properties, and setting VatRateId does not
        /// load or change VatRate.
        /// </summary>
        public virtual int? VatRateId { get; set; }
        public virtual VatRateEntity VatRate { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
