/*
 * Validates a project master: name and project type are required, these errors come before the
 * entity-level ones DtoValidator appends, and base.IsValid gives the combined result.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_ProjectMasterDto : ModelDto
	{
        public virtual BELRORA_ProjectMasterEntity ProjectMaster { get; set; }

    	public override bool Validate()
    	{
            if (this.ProjectMaster.Name.NotAssigned())
            {
                AddError("Proje Adı zorunludur.");
            }
            if (this.ProjectMaster.ProjectTypeByte.NotAssigned())
            {
                AddError("Proje Tipi zorunludur.");
            }
            DtoValidator.Validate(this.ProjectMaster, this);
			return base.IsValid;
    	}
	}
}
