/*
 * Mails starts the server lazily on its first read and hands out the list that the accept thread
 * fills. A background thread takes one connection at a time, and Serve answers it line by line. It
 * sends 220 on connect and 354 for DATA, then stores every line up to a lone dot as one mail. It
 * answers 221 for QUIT and 250 for anything else. Additions lock the list, so readers should lock
 * it too while reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Quataza.Tests
{
    /// <summary>
    /// An SMTP server on 127.0.0.1 at the SMTP port of the example account, that keeps each mail's text
    /// (headers and body as sent) instead of delivering it.
    /// </summary>
    public static class MailServer
    {
        /// <summary>
        /// Lazy's default mode runs Start only once, even if several threads read Mails at the same
        /// time.
        /// </summary>
        private static readonly Lazy<List<string>> mails = new Lazy<List<string>>(Start);

        /// <summary>
        /// The mails received so far; starts the server at the first use.
        /// </summary>
        public static List<string> Mails
        {
            get { return mails.Value; }
        }

        private static List<string> Start()
        {
            var received = new List<string>();
            var listener = new TcpListener(IPAddress.Loopback, Portal.Current.SmtpPort());
            listener.Start();
            // This is a background thread, so the endless accept loop never holds the test process
            // open.
            new Thread(() =>
            {
                while (true)
                {
                    // A second client waits until the first one sends QUIT or closes its
                    // connection.
                    using (var client = listener.AcceptTcpClient())
                        Serve(client, received);
                }
            }) { IsBackground = true }.Start();
            return received;
        }

        private static void Serve(TcpClient client, List<string> received)
        {
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.ASCII);
            var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
            writer.WriteLine("220 localhost");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var command = line.ToUpperInvariant();
                if (command.StartsWith("DATA"))
                {
                    writer.WriteLine("354 end with .");
                    var mail = new StringBuilder();
                    // Lines are kept exactly as sent, so a dot-stuffed line keeps its extra dot; a
                    // closed connection also ends the mail.
                    while ((line = reader.ReadLine()) != null && line != ".")
                        mail.AppendLine(line);
                    lock (received)
                        received.Add(mail.ToString());
                    writer.WriteLine("250 ok");
                }
                else if (command.StartsWith("QUIT"))
                {
                    writer.WriteLine("221 bye");
                    return;
                }
                else
                {
                    writer.WriteLine("250 ok");
                }
            }
        }
    }
}
