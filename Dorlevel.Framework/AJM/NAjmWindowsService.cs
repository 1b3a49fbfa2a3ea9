using System.ServiceProcess;
using Dorlevel.Framework.Diagnostics.Tracing;

namespace Dorlevel.Framework.AJM
{
    /// <summary>
    /// Base of the asynchronous job manager's Windows service. The service is named by
    /// GetServiceName and writes its start and stop to the trace.
    /// </summary>
    public abstract class NAjmWindowsService : ServiceBase
    {
        protected NAjmWindowsService()
        {
            ServiceName = GetServiceName();
        }

        protected abstract string GetServiceName();

        protected override void OnStart(string[] args)
        {
            NTrace.Instance().Info(ServiceName + " started", false);
        }

        protected override void OnStop()
        {
            NTrace.Instance().Info(ServiceName + " stopped", false);
        }
    }
}
