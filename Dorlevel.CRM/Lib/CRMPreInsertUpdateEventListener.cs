using Dorlevel.Framework.Core.Proxy;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.Lib
{
    public static class CRMPreInsertUpdateEventListener
    {
        /// <summary>
        /// Before an update through the DTO proxy: the object gets its update stamp as
        /// NPersister.Update gives it.
        /// </summary>
        public static void OnProxyUpdate(ProxyUpdateEventArgs args)
        {
            NPersister.StampUpdate(args.Dto);
        }
    }
}
