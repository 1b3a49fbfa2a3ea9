namespace Dorlevel.CRM.Entity.Order
{
    public enum OrderTypeEnum : byte
    {
        Offer = 1,
        Order = 2
    }
}
