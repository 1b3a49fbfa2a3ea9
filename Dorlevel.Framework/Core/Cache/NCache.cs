using System;
using System.Web;
using System.Web.Caching;

namespace Dorlevel.Framework.Core.Cache
{
    /// <summary>
    /// The application's cache (the ASP.NET cache of the running web application).
    /// </summary>
    public class NCache
    {
        private static readonly NCache current = new NCache();

        public static NCache Current
        {
            get { return current; }
        }

        /// <summary>
        /// Stores the value under the key, replacing an earlier one; it is dropped after duration.
        /// </summary>
        public void Put(string key, object value, TimeSpan duration)
        {
            HttpRuntime.Cache.Insert(key, value, null, DateTime.Now.Add(duration), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }
}
