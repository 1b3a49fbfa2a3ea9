using System;

namespace Dorlevel.Framework.Core.Proxy
{
    public delegate void OnPrepareUpdateCommandHandler(ProxyUpdateEventArgs args);

    public class ProxyUpdateEventArgs : EventArgs
    {
        public ProxyUpdateEventArgs(object dto)
        {
            Dto = dto;
        }

        /// <summary>
        /// The object whose update command is being prepared.
        /// </summary>
        public object Dto { get; private set; }
    }
}
