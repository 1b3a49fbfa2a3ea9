/*
 * Wraps a project product entity; validation is delegated entirely to DtoValidator and
 * base.IsValid is returned.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_ProjectProductDto : ModelDto
	{
        public virtual BELRORA_ProjectProductEntity Product { get; set; }

    	public override bool Validate()
    	{
			DtoValidator.Validate(this.Product, this);
			return base.IsValid;
    	}
	}
}
