/*
 * Appends one line per call to trace.log in RootPath. Each line holds the local time to the
 * second, the level and the message, and can also be echoed to the console.
 */
using System;
using System.IO;

namespace Dorlevel.Framework.Diagnostics.Tracing
{
    /// <summary>
    /// Writes trace lines to trace.log in RootPath.
    /// </summary>
    public class NTrace
    {
        private static readonly NTrace instance = new NTrace();
        /// <summary>
        /// Makes appends from different threads of this process run one at a time, so lines do not
        /// interleave.
        /// </summary>
        private static readonly object sync = new object();

        /// <summary>
        /// Each write reads this value again, so a change takes effect from the next line written.
        /// </summary>
        public static string RootPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        public static NTrace Instance()
        {
            return instance;
        }

        public void Verbose(string message, bool writeToConsole)
        {
            Write("VERBOSE", message, writeToConsole);
        }

        public void Info(string message, bool writeToConsole)
        {
            Write("INFO", message, writeToConsole);
        }

        private void Write(string level, string message, bool writeToConsole)
        {
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}", DateTime.Now, level, message);
            lock (sync)
            {
                File.AppendAllText(Path.Combine(RootPath, "trace.log"), line + Environment.NewLine);
            }
            // The console echo happens outside the lock, so console order can differ from file
            // order across threads.
            if (writeToConsole)
                Console.WriteLine(line);
        }
    }
}
