namespace Dorlevel.Framework.Entity.Authorization2
{
    /// <summary>
    /// A group of the authorization system.
    /// </summary>
    public interface IGroup
    {
    }
}
