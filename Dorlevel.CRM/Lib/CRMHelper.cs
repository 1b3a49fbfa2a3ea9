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
    }
}
