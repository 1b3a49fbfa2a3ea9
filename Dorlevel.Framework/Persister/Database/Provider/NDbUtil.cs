using NHibernate.Driver;
using NHibernate.Engine;

namespace Dorlevel.Framework.Persister.Database.Provider
{
    public static class NDbUtil
    {
        /// <summary>
        /// The named-parameter marker of the configured database's driver followed by the name,
        /// e.g. ":X" on PostgreSQL, "@X" on SQL Server.
        /// </summary>
        public static string GetParam(string name)
        {
            var driver = (DriverBase)((ISessionFactoryImplementor)NPersister.SessionFactory).ConnectionProvider.Driver;
            return driver.NamedPrefix + name;
        }
    }
}
