/*
 * Pairs a chosen product id with a quantity that may be fractional.
 */
namespace Dorlevel.CRM.Quataza.Models
{
    public class SelectedSearchItem
    {
        public int ProductId { get; set; }
        public double Quantity { get; set; }
    }
}
