using Dorlevel.Framework.Persister;

namespace Dorlevel.Framework.Core.DataAccess
{
    /// <summary>
    /// Single-entity operations, each in its own unit of work (or the one already open).
    /// </summary>
    public static class BaseDAO
    {
        public static void Delete(object entity)
        {
            using (var persister = new NPersister())
            {
                persister.Delete(entity);
                persister.Commit();
            }
        }
    }
}
