/*
 * Wraps a project contact entity and validates it solely through DtoValidator, returning
 * base.IsValid.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_ProjectContactDto : ModelDto
	{
        public virtual BELRORA_ProjectContactEntity ProjectContact { get; set; }

    	public override bool Validate()
    	{
			DtoValidator.Validate(this.ProjectContact, this);
			return base.IsValid;
    	}
	}
}
