using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;

namespace dorlevelDB
{
    static class Program
    {
        /// <summary>
        /// Publishes one CommunicationService at ipc://localhost:9090/ZenvalinRemoteObj, where the
        /// SolidWorks task pane calls it, and shows the ERP login that connects it.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ChannelServices.RegisterChannel(new IpcServerChannel("localhost:9090"), false);
            CommunicationService servis = new CommunicationService();
            RemotingServices.Marshal(servis, "ZenvalinRemoteObj");
            Application.Run(new GirisForm(servis));
        }
    }
}
