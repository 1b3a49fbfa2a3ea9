using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    /// <summary>
    /// Groups a product, its extension row and one document for the detail view. Each stays null
    /// until assigned.
    /// </summary>
    public class MProductDetail : MBase
    {
        /// <summary>
        /// Malzemenin adına göre document listesinden gelen listeden seçerek doldurabiliriz
        /// </summary>
        public virtual BELRORA_ProductDocumentsEntity Document { get; set; }
        public virtual ProductEntity Product { get; set; }
        public virtual BELRORA_ProductExtEntity ProductExt { get; set; }
    }
}
