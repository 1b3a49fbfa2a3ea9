/*
 * Wraps a project product group entity; Validate delegates to DtoValidator and returns
 * base.IsValid.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_ProjectProductGroupDto : ModelDto
	{
        public virtual BELRORA_ProjectProductGroupEntity ProductGroup { get; set; }

    	public override bool Validate()
    	{
			DtoValidator.Validate(this.ProductGroup, this);
			return base.IsValid;
    	}
	}
}
