/*
 * Identifies a basket line by product id and sequence number.
 */
namespace Dorlevel.CRM.Quataza.Models
{
    public class SelectedBasketItem
    {
        public int ProductId { get; set; }
        public int Sequence { get; set; }
    }
}
