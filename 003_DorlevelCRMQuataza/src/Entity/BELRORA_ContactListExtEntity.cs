/*
 * An extension row keyed by ListId. It carries a sale office, an optional city and user with their
 * navigation entities, and a customer group id.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.Common.Mvc.Controls.Model;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ContactListExtEntity : NEntity
    {
        /// <summary>
        /// The identity string comes from ListId alone, so rows with the same ListId share an EID.
        /// </summary>
        public override string EID { get { return ListId.ToString(); } }

        public virtual int ListId { get; set; }
        public virtual string SaleOfficeId { get; set; }
        public virtual int? CityId { get; set; }
        public virtual CityEntity City { get; set; }
        public virtual int? UserId { get; set; }
        public virtual PartyEntity User { get; set; }
        public virtual string CustomerGroupId { get; set; }
    }
}
