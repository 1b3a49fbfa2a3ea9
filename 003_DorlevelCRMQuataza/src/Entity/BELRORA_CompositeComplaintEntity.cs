using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Complaint with its product row, edited together on one form. Both parts are created here,
    /// so neither starts null.
    /// </summary>
    public class BELRORA_CompositeComplaintEntity : IModel
    {
        public BELRORA_CompositeComplaintEntity()
        {
            BELRORA_Complaint = new BELRORA_ComplaintEntity();
            BELRORA_CompProd = new BELRORA_ComplaintProductEntity();
        }

        public virtual BELRORA_ComplaintEntity BELRORA_Complaint { get; set; }
        public virtual BELRORA_ComplaintProductEntity BELRORA_CompProd { get; set; }
    }
}
