namespace Dorlevel.CRM.Entity.Utils
{
    public static class CodeObfuscator
    {
        private const int Key = 0x2F3C5A1E;

        /// <summary>
        /// A mail link carries the mail's id XOR Key; XOR with Key again gives the id back.
        /// </summary>
        public static int DecodeId(int code)
        {
            return code ^ Key;
        }
    }
}
