/*
 * Lists the order kinds that CustomerOrderEntity stores as one byte.
 */
namespace Dorlevel.CRM.Entity.Order
{
    public enum OrderTypeEnum : byte
    {
        Order = 1
    }
}
