namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// Which rate of an FxRateEntity converts an amount: ExchangeRate is the middle of buying and selling.
    /// </summary>
    public enum FxConversionTypeEnum : byte
    {
        ExchangeRate = 0,
        BuyingRate = 1,
        SellingRate = 2
    }
}
