/*
 * Base for NDF session state: a thread-safe bag of named values, reached through a static Current
 * that stores the session in a context provider. Subclasses fill the bag and publish the session
 * through the protected Current setter, and IsAuthenticated is a typed view over one key.
 */
using System;
using System.Collections.Concurrent;
using Dorlevel.Framework.Core.Application.Providers;
using Dorlevel.Framework.Utils.Extensions;

namespace NDF.Library.Types
{
    [Serializable]
    public abstract class NDFSession
    {
        #region Protected Members

        protected ConcurrentDictionary<string, object> _properties;

        protected NDFSession()
        {
            _properties = new ConcurrentDictionary<string, object>();
        }

        #endregion

        #region Session Provider Impl.

        /// <summary>
        /// This is static and set once: SetContextProvider refuses a second assignment, and Current
        /// throws until the first assignment has happened.
        /// </summary>
        private static IContextProvider _contextProvider;

        public static NDFSession Current
        {
            get
            {
                if (_contextProvider.Assigned())
                    return _contextProvider.Get<NDFSession>("__$ndf_session$__");
                throw new Exception("Context provider is not assigned");
            }
            protected set
            {
                if (_contextProvider.Assigned())
                    _contextProvider.Set("__$ndf_session$__", value);
                else
                    throw new Exception("Context provider is not assigned");
            }
        }
        #endregion

        public static string[] SysColumns { get; protected set; }

        public bool IsAuthenticated
        {
            // Reads false on a fresh session, because the key is missing and GetProperty<T> falls
            // back to default(bool).
            get { return this.GetProperty<bool>("IsAuthenticated"); }
            protected set { SetProperty("IsAuthenticated", value); }
        }

        public static void SetContextProvider(IContextProvider contextProvider)
        {
            if (_contextProvider.Assigned())
                throw new Exception("Context provider has already been assigned");
            _contextProvider = contextProvider;
        }

        public object GetProperty(string key)
        {
            object value = null;
            _properties.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// A stored null or a missing key gives default(T), while a value of another type, such as
        /// an int read as string, throws on the cast.
        /// </summary>
        public T GetProperty<T>(string key)
        {
            object value = GetProperty(key);
            if (value.Assigned())
                return (T)value;
            return default(T);
        }

        public void SetProperty(string key, object value)
        {
            // Replaces any existing value for the key instead of failing on a duplicate.
            _properties.AddOrUpdate(key, value, (k, v) => value);
        }
    }
}
