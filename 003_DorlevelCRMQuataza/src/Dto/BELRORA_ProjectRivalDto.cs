/*
 * Wraps a project rival entity and validates it only through DtoValidator, returning base.IsValid.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_ProjectRivalDto : ModelDto
	{
        public virtual BELRORA_ProjectRivalEntity Rival { get; set; }

    	public override bool Validate()
    	{
			DtoValidator.Validate(this.Rival, this);
			return base.IsValid;
    	}
	}
}
