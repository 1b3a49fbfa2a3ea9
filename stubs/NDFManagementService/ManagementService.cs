// Stand-in for the NDF management service, a server that is not part of the repository. It serves
// IManagementService.GetSettings() as the key=value lines of a settings file, over WCF basic HTTP
// (MTOM, streamed) on 127.0.0.1, as ManagementServiceProxy calls it; MtomEncoding.cs tells why its
// binding is not BasicHttpBinding.
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using NDF.Service.Shared.Contracts;

namespace NDFManagementService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ManagementService : IManagementService
    {
        private readonly string settingsFile;

        public ManagementService(string settingsFile)
        {
            this.settingsFile = settingsFile;
        }

        /// <summary>
        /// The file is read at each call, so edits show without a restart.
        /// </summary>
        public string GetSettings()
        {
            return File.ReadAllText(settingsFile);
        }

        /// <summary>
        /// Starts serving at http://127.0.0.1:port/NDFManagementService.
        /// </summary>
        public static ServiceHost Open(string settingsFile, int port)
        {
            var host = new ServiceHost(new ManagementService(Path.GetFullPath(settingsFile)));
            var binding = new CustomBinding(new MtomEncodingElement(),
                new HttpTransportBindingElement { MaxReceivedMessageSize = long.MaxValue, TransferMode = TransferMode.Streamed });
            host.AddServiceEndpoint(typeof(IManagementService), binding, string.Format("http://127.0.0.1:{0}/NDFManagementService", port));
            host.Open();
            return host;
        }

        /// <summary>
        /// Usage: NDFManagementService.exe settings-file port
        /// </summary>
        public static void Main(string[] args)
        {
            using (var host = Open(args[0], int.Parse(args[1])))
            {
                Console.WriteLine("NDF management service stand-in at {0}", host.Description.Endpoints[0].Address);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
