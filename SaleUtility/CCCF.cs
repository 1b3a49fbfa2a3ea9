namespace SaleUtility
{
    public static class CCCF
    {
        /// <summary>
        /// Formats a price with the given number of decimals in the current culture and without
        /// group separators: 1234.5 with 2 gives "1234,50" under tr-TR.
        /// </summary>
        public static string ConvertPrice(double value, int decimals)
        {
            return value.ToString("F" + decimals);
        }
    }
}
