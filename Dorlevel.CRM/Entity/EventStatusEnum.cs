/*
 * Byte-backed statuses starting at 1; a default value of 0 matches neither member.
 */
namespace Dorlevel.CRM.Entity
{
    public enum EventStatusEnum : byte
    {
        New = 1,
        EventPlanned = 2
    }
}
