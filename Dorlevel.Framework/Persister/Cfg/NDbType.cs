namespace Dorlevel.Framework.Persister.Cfg
{
    /// <summary>
    /// Database kinds; settings name them by member name.
    /// </summary>
    public enum NDbType
    {
        MSSQL = 0,
        Oracle = 1,
        PostgreSQL = 2
    }
}
