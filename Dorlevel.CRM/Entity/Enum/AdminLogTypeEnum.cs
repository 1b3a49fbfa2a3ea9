/*
 * Byte-backed log kinds starting at 1; no member has the value 0.
 */
namespace Dorlevel.CRM.Entity.Enum
{
    public enum AdminLogTypeEnum : byte
    {
        Login = 1,
        Logout = 2
    }
}
