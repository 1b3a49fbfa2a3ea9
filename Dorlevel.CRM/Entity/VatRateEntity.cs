using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A VAT rate; RateRatio is the percentage (18 for 18 %).
    /// </summary>
    public class VatRateEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }
        public virtual double RateRatio { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
