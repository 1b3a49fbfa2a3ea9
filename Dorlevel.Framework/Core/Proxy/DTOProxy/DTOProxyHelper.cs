namespace Dorlevel.Framework.Core.Proxy.DTOProxy
{
    public static class DTOProxyHelper
    {
        /// <summary>
        /// Raised before the update command of an object is issued through the DTO proxy, so that
        /// the application can complete the object (its stamps, for example).
        /// </summary>
        public static event OnPrepareUpdateCommandHandler OnPrepareUpdateCommandEventHandler;

        public static void PrepareUpdateCommand(object dto)
        {
            var handler = OnPrepareUpdateCommandEventHandler;
            if (handler != null)
                handler(new ProxyUpdateEventArgs(dto));
        }
    }
}
