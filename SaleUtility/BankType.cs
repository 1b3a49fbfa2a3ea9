namespace SaleUtility
{
    /// <summary>
    /// The banks a sale can go to. Stored bank ids are these values, so new members go at the end.
    /// </summary>
    public enum BankType
    {
        /// <summary>Garanti through the cc5 component.</summary>
        GarantiBank,
        YapiKredi,
        IsBank,
        AkBank,
        DenizBank,
        FinansBank,
        FortisBank,
        HalkBank,
        CitiBank,
        TEBank,
        /// <summary>Garanti through its XML gateway (GVPS).</summary>
        Garanti,
        HSBC,
        AsyaBank
    }
}
