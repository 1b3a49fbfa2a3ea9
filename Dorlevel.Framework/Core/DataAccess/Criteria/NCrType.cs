namespace Dorlevel.Framework.Core.DataAccess.Criteria
{
    /// <summary>
    /// The comparison of an NCriteria; Equal, EqualTo, Eq and Int are all equality.
    /// </summary>
    public enum NCrType
    {
        Equal,
        EqualTo = Equal,
        Eq = Equal,
        Int = Equal,
        IN,
        LessThanOrEqual,
        GreaterThanOrEqual
    }
}
