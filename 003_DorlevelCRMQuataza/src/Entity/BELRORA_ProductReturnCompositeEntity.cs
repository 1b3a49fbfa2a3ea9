using System.Collections.Generic;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Product return with its product lines plus one separate line for the line editor. All three
    /// are created here, so none starts null.
    /// </summary>
    public class BELRORA_ProductReturnCompositeEntity : IModel
    {
        public BELRORA_ProductReturnCompositeEntity()
        {
            ProductReturn = new BELRORA_ProductReturnEntity();
            ProductReturnProduct = new BELRORA_ProductReturnProductEntity();
            ProductReturnProductList = new List<BELRORA_ProductReturnProductEntity>();
        }

        public virtual BELRORA_ProductReturnEntity ProductReturn { get; set; }
        public virtual List<BELRORA_ProductReturnProductEntity> ProductReturnProductList { get; set; }
        /// <summary>
        /// Not part of ProductReturnProductList unless a caller adds it.
        /// </summary>
        public virtual BELRORA_ProductReturnProductEntity ProductReturnProduct { get; set; }
        /// <summary>
        /// The lines as one text for the edit form: fields separated by '±', lines by 'Ŧ'.
        /// </summary>
        public virtual string StrProductList { get; set; }
    }
}
