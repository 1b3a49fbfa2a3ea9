/*
 * Runs the CRM asynchronous job host as a Windows service, with Main passing a new instance to
 * ServiceBase.Run. Before the service starts, the constructor sets the trace root, loads
 * application configuration and subscribes to three static framework events. The handlers send
 * persister creation and proxy update preparation on to CRM helpers, and supply the notification
 * service address from app settings.
 */
using System;
using System.ServiceProcess;
using Dorlevel.Framework.Diagnostics.Tracing;
using Dorlevel.Framework.Core.Cfg;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Core;
using System.Configuration;
using Dorlevel.Framework.AJM;
using Dorlevel.Framework.Service;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Core.Proxy.DTOProxy;
using Dorlevel.Framework.Core.Proxy;

namespace CRMTestService
{
    public class CRMAjmService : NAjmWindowsService
    {
        protected override string GetServiceName()
        {
            return "NetCRM AJM Service";
        }
        public CRMAjmService()
        {
            // Points tracing at the executable's folder rather than the process working directory,
            // which for a service is usually not the install folder.
            NTrace.RootPath = AppDomain.CurrentDomain.BaseDirectory;
            NAppConfiguration.Configure();
            NotificationDAO.OnGettingNtfServiceAddress += new GettingNtfServiceAddressHandler(NotificationDAO_OnGettingNtfServiceAddress);
            NPersister.OnPersisterCreated += new OnPersisterCreatedHandler(NPersister_OnPersisterCreated);
            DTOProxyHelper.OnPrepareUpdateCommandEventHandler += new OnPrepareUpdateCommandHandler(DTOProxyHelper_OnPrepareUpdateCommandEventHandler);
        }

        void DTOProxyHelper_OnPrepareUpdateCommandEventHandler(ProxyUpdateEventArgs args)
        {
            CRMPreInsertUpdateEventListener.OnProxyUpdate(args);
        }

        private string NotificationDAO_OnGettingNtfServiceAddress()
        {
            return "net.tcp:" + (string.IsNullOrEmpty(ConfigurationManager.AppSettings["NtfServiceAddr"]) ? "//localhost:7373/NNtfService/":
                ConfigurationManager.AppSettings["NtfServiceAddr"]);
        }
        private void NPersister_OnPersisterCreated(PersisterEventArgs args)
        {
            CRMHelper.OnPersisterCreated(args);
        }
        private static void Main()
        {
            ServiceBase.Run(new CRMAjmService());
        }
    }
}
