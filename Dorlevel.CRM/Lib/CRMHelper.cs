using System;
using System.Text;
using System.Web;
using Dorlevel.Framework.Diagnostics.Tracing;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.Lib
{
    public static class CRMHelper
    {
        /// <summary>
        /// The CRM's hook on each new persister: the creation is written to the trace.
        /// </summary>
        public static void OnPersisterCreated(PersisterEventArgs args)
        {
            NTrace.Instance().Verbose("CRM persister created", false);
        }

        /// <summary>
        /// The text that Base64 holds as UTF-8 (paths are passed Base64-encoded in links).
        /// </summary>
        public static string DecodeFrom64(string encoded)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
        }

        /// <summary>
        /// The MIME type of a file by its extension.
        /// </summary>
        public static string GetMIMEType(string fileName)
        {
            return MimeMapping.GetMimeMapping(fileName);
        }
    }
}
