using Dorlevel.Framework.Persister;

namespace Dorlevel.Framework.Core.Cfg
{
    public static class NAppConfiguration
    {
        /// <summary>
        /// Configures the framework from the program's configuration at its start: the persistence
        /// layer's session factory is built from the hibernate-configuration section of the config
        /// file, or else from hibernate.cfg.xml in the program's folder.
        /// </summary>
        public static void Configure()
        {
            var sessionFactory = NPersister.SessionFactory;
        }
    }
}
