/*
 * Plain data holder for a contact list's extension fields with no Validate override: list and
 * sales office ids, optional city and user ids beside their DTOs, and a customer group id.
 */
using System;
using Dorlevel.CRM.Dto.Common;
using Dorlevel.CRM.Quataza.Entity;

namespace Dorlevel.CRM.Quataza.Dto
{
    public class BELRORA_ContactListExtDto : Dorlevel.CRM.Dto.ModelDto
    {
        public virtual int ListId { get; set; }
        public virtual String SaleOfficeId { get; set; }
        public virtual Int32? CityId { get; set; }
        public virtual CityDto City { get; set; }

        public virtual Int32? UserId { get; set; }
        public virtual PartyDto User { get; set; }

        public virtual String CustomerGroupId { get; set; }
    }
}
