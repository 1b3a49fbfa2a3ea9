/*
 * Builds client channels to the NDF management service, either for a given URI or for the address
 * held in the install parameters.
 */
using System.ServiceModel;
using NDF.Library.Conf;
using NDF.Service.Shared.Contracts;
using Dorlevel.Framework.Utils.Extensions;

namespace NDF.Library.Proxy
{
    public sealed class ManagementServiceProxy
    {
        public static IManagementService CreateProxy(string uri)
        {
            if (uri.NotAssigned())
                throw new System.Exception("NDF Management service url could not be found");

            // Streamed, MTOM-encoded transfer with no practical cap on received size suits large
            // payloads, while buffering stays at 64 KB.
            var binding = new BasicHttpBinding
                              {
                                  MaxReceivedMessageSize = long.MaxValue,
                                  MaxBufferSize = 65536,
                                  TransferMode = TransferMode.Streamed,
                                  MessageEncoding = WSMessageEncoding.Mtom
                              };

            // Every call builds a new channel factory, and the returned channel is not opened or
            // closed here, so the caller manages its lifetime.
            var channelFactory = new ChannelFactory<IManagementService>(binding, new EndpointAddress(uri));
            return channelFactory.CreateChannel();
        }

        public static IManagementService CreateProxy()
        {
            return CreateProxy(NDFInstallParams.ManagementServiceAddr);
        }
    }
}
