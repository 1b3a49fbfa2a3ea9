using System.Web;
using Dorlevel.Framework.Core.Application.Providers;

namespace Dorlevel.CRM.Lib
{
    /// <summary>
    /// The framework's context in a web application: the signed-in party's id and node from LogonDetail,
    /// other keys from its CustomParams. Outside a request with a session nothing is known.
    /// </summary>
    public class LogonContextProvider : IContextProvider
    {
        public T Get<T>(string key)
        {
            if (HttpContext.Current == null || HttpContext.Current.Session == null)
                return default(T);
            var detail = LogonDetail.Current;
            if (!detail.IsAuthenticated)
                return default(T);
            object value;
            if (key == NContext.UserIdKey)
                value = detail.PartyId;
            else if (key == NContext.NodeIdKey)
                value = detail.NodeId;
            else if (!detail.CustomParams.TryGetValue(key, out value))
                return default(T);
            return (T)value;
        }

        public void Set(string key, object value)
        {
            LogonDetail.Current.CustomParams[key] = value;
        }
    }
}
