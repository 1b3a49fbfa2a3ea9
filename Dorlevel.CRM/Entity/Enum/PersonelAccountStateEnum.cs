/*
 * Byte-backed account states; Waiting is 0, so a default value reads as Waiting.
 */
namespace Dorlevel.CRM.Entity.Enum
{
    public enum PersonelAccountStateEnum : byte
    {
        Waiting = 0,
        Approved = 1
    }
}
