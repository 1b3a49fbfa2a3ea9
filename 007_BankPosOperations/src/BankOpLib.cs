/*
 * Static helpers shared by the bank sale classes build order IDs and left-pad strings, and a small
 * generic wrapper creates a COM object of type T and releases it on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace BankPosOperations
{
    public static class BankOpLib
    {
        /// <summary>
        /// Satış,iptal,tahsilat,red,iade işlemi gerçekleştirilmeden önce banka ile yapılacak geçici dönüş değerlerinin ilk haline getirilmesi
        /// </summary>
        /// <param name="orderId"></param>Fatura_id,orderId Taksit_id
        /// <returns></returns> Eşsiz id
        public static string GenerateNewOrderId(string orderId)
        {
            // The timestamp text depends on the current culture. Only spaces, dots and colons are
            // stripped, so other separators such as slashes stay in the ID.
            string orderIdfinal = DateTime.Now.ToString() + orderId;
            orderIdfinal = orderIdfinal.Replace(" ", "");
            orderIdfinal = orderIdfinal.Replace(".", "");
            return orderIdfinal.Replace(":", "");

        }

        /// <summary>
        /// Pads on the left up to charCount, so "123", 6, '0' gives "000123". A string already that
        /// long or longer is returned unchanged.
        /// </summary>
        public static string FillCharPrefix(string str, int charCount, char fillChar)
        {
            string s = "";
            if (str.Length < charCount)
            {
                for (int i = 0; i < (charCount - str.Length); i++)
                {
                    s += fillChar;
                }
            }
            return s + str;
        }
    }
    public sealed class RCCOMObject<T> : IDisposable
    {
        T fT;
        public RCCOMObject()
        {
            fT = Activator.CreateInstance<T>();
        }

        public void Dispose()
        {
            Marshal.ReleaseComObject(fT);
            fT = default(T);
            GC.SuppressFinalize(this);
        }

        public T COMObj
        {
            get { return fT; }
        }
    }
}
