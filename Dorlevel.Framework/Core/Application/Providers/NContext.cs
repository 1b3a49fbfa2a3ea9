namespace Dorlevel.Framework.Core.Application.Providers
{
    /// <summary>
    /// The application's context provider, set at start. The framework reads the signed-in user's
    /// values from it: the user's id under UserIdKey (stamps, user filters) and the user's node id
    /// under NodeIdKey.
    /// </summary>
    public static class NContext
    {
        public const string UserIdKey = "UserId";

        public const string NodeIdKey = "NodeId";

        public static IContextProvider Provider { get; set; }

        /// <summary>
        /// The value of the key in the current context; null where no provider is set.
        /// </summary>
        public static T? Get<T>(string key) where T : struct
        {
            if (Provider == null)
                return null;
            return Provider.Get<T?>(key);
        }
    }
}
