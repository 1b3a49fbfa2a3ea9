/*
 * Model carrying a list of currency rates, each with a name, buying rate and selling rate; the
 * constructor starts the list empty.
 */
using System.Collections.Generic;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    public class MFx : MBase
    {
        public MFx()
        {
            FxRates = new List<FxItem>();
        }

        public List<FxItem> FxRates { get; set; }
    }

    public class FxItem
    {
        public virtual string Name { get; set; }
        public virtual double BuyingRate { get; set; }
        public virtual double SellingRate { get; set; }
    }
}
