using System;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// The buying and selling rate of a currency against the local currency on a date.
    /// </summary>
    public class FxRateEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual DateTime Date { get; set; }
        public virtual int CurrencyId { get; set; }
        public virtual CurrencyEntity Currency { get; set; }
        public virtual double BuyingRate { get; set; }
        public virtual double SellingRate { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
