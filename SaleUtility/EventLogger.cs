using System;
using System.IO;

namespace SaleUtility
{
    public static class EventLogger
    {
        private static readonly object sync = new object();

        /// <summary>
        /// Appends the message and the exception to SaleUtility.log in the program's folder.
        /// </summary>
        public static void Log(string message, Exception ex)
        {
            string entry = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine + ex + Environment.NewLine;
            lock (sync)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SaleUtility.log"), entry);
            }
        }
    }
}
