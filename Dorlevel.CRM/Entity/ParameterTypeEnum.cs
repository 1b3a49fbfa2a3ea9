namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// The settings an account keeps in AccountParameterEntity.
    /// </summary>
    public enum ParameterTypeEnum : byte
    {
        /// <summary>
        /// The FxConversionTypeEnum that prices in a foreign currency are converted with.
        /// </summary>
        CRM_ParaBirimi_KurOlcutBirimi = 1
    }
}
