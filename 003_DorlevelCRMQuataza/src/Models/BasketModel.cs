/*
 * Carries an order's id and number, a continue flag and an optional project id.
 */
namespace Dorlevel.CRM.Quataza.Models
{
    public class BasketModel
    {
        public int OrderId { get; set; }
        public string OrderNo { get; set; }
        public bool IsContinueWork { get; set; }
        public int? ProjectId { get; set; }
    }
}
