using System.Web;

namespace Dorlevel.Framework.Web.Session
{
    /// <summary>
    /// Typed access to the ASP.NET session of the current request.
    /// </summary>
    public class NSession
    {
        private static readonly NSession current = new NSession();

        public static NSession Current
        {
            get { return current; }
        }

        /// <summary>
        /// The value stored under the key, or default(T) when there is none or it is of another type.
        /// </summary>
        public T Get<T>(string key)
        {
            object value = HttpContext.Current.Session[key];
            return value is T ? (T)value : default(T);
        }

        public void Set(string key, object value)
        {
            HttpContext.Current.Session[key] = value;
        }
    }
}
