/*
 * Byte-backed activation states; Passive is 0, the type's default value.
 */
namespace Dorlevel.CRM.Entity.Enum
{
    public enum PartyActivationStatusEnum : byte
    {
        Passive = 0,
        Mailed = 1,
        Active = 2
    }
}
