namespace Dorlevel.Framework.Entity.Authorization2.Base
{
    /// <summary>
    /// A user of the authorization system.
    /// </summary>
    public interface IUser
    {
    }

    /// <summary>
    /// A user's membership of a group.
    /// </summary>
    public interface IUserGroup
    {
    }
}
