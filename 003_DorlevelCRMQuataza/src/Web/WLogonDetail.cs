namespace Dorlevel.CRM.Quataza.Web
{
    using Dorlevel.CRM.Lib;
    using Dorlevel.Framework.Utils.Extensions;

    public class WLogonDetail
    {
        /// <summary>
        /// Internal user: signed in with a node that is not external. A missing IsExternal counts
        /// as internal.
        /// </summary>
        public static bool IsResponsible => LogonDetail.Current.Assigned() && LogonDetail.Current.Node.Assigned() && !LogonDetail.Current.Node.IsExternal.GetValueOrDefault();

        /// <summary>
        /// Set only for external users with a node. Internal users get null and so see no single
        /// customer.
        /// </summary>
        public static int? CustomerId => IsResponsible ? (int?)null : (LogonDetail.Current.Assigned() && LogonDetail.Current.Node.Assigned() ? LogonDetail.Current.Node.CustomerId : null);

        /// <summary>
        /// Oturum bilgilerini temsili olarak döndürüyor
        /// </summary>
        public static LogonDetail Current => LogonDetail.Current;

        /// <summary>
        /// Sessiona erişmek için kullanılan parametre
        /// </summary>
        public static void AddParam(string key, object o)
        {
            // An existing key is overwritten rather than added twice.
            if (Current.CustomParams.ContainsKey(key))
            {
                Current.CustomParams[key] = o;
            }
            else
            {
                Current.CustomParams.Add(key, o);
            }
        }

        /// <summary>
        /// Sessiondaki key parametresinin değerini getirir
        /// </summary>
        public static object GetParam(string key)
        {
            return GetParam<object>(key);
        }

        /// <summary>
        /// Sessiondaki key parametresinin değerini dönüştürerek getirir
        /// </summary>
        public static object GetParam<T>(string key)
        {
            // A missing key yields null, and casting that to a non-nullable value type throws.
            return (T)(Current.CustomParams.ContainsKey(key) ? Current.CustomParams[key] : null);
        }

        /// <summary>
        /// Sessiondaki key parametresini siler
        /// </summary>
        public static void RemoveParam(string key)
        {
            Current.CustomParams.Remove(key);
        }
    }
}
