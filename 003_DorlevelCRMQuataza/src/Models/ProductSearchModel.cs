/*
 * Holds a product search keyword, an optional project id and two boolean filter flags.
 */
namespace Dorlevel.CRM.Quataza.Models
{
    public class ProductSearchModel
    {
        public string Keyword { get; set; }
        public int? ProjectId { get; set; }
        public bool IsFavorite { get; set; }
        public bool IsEtic { get; set; }
    }
}
