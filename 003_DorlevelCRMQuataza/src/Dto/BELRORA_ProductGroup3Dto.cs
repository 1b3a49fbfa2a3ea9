/*
 * Wraps a product group entity and validates it only through DtoValidator, returning base.IsValid.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_ProductGroup3Dto : ModelDto
	{
        public virtual BELRORA_ProductGroup3Entity ProductGroup { get; set; }

    	public override bool Validate()
    	{
			DtoValidator.Validate(this.ProductGroup, this);
			return base.IsValid;
    	}
	}
}
