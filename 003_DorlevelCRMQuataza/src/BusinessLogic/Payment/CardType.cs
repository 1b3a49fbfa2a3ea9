/*
 * Card categories with fixed numeric values: World, Bonus and Other.
 */
namespace Dorlevel.CRM.Quataza.BusinessLogic.Payment
{
    public enum CardType
    {
        World = 0,
        Bonus = 1,
        Other = 2
    }
}
