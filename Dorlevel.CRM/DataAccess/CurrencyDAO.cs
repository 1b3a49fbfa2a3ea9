using System;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.DataAccess
{
    public static class CurrencyDAO
    {
        /// <summary>
        /// The currency's newest rate up to now against the local currency, as the conversion type
        /// reads it; 1 for a currency without rates (the local one).
        /// </summary>
        public static double GetFxRateFor(CurrencyEntity currency, FxConversionTypeEnum conversionType)
        {
            FxRateEntity rate;
            using (var persister = new NPersister())
            {
                rate = persister.CreateQuery("from FxRateEntity fx where fx.CurrencyId = :currencyId and fx.Date <= :now order by fx.Date desc")
                    .SetParameter("currencyId", currency.Code)
                    .SetParameter("now", DateTime.Now)
                    .SetMaxResults(1)
                    .UniqueResult<FxRateEntity>();
            }
            if (rate == null)
                return 1;
            switch (conversionType)
            {
                case FxConversionTypeEnum.BuyingRate:
                    return rate.BuyingRate;
                case FxConversionTypeEnum.SellingRate:
                    return rate.SellingRate;
                default:
                    return (rate.BuyingRate + rate.SellingRate) / 2;
            }
        }
    }
}
