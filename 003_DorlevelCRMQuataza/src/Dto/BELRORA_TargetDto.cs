/*
 * Wraps a target entity; Validate delegates to DtoValidator and returns base.IsValid.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;

namespace Dorlevel.CRM.Quataza.Dto
{
    public class BELRORA_TargetDto : ModelDto
    {
        public virtual BELRORA_TargetEntity Target { get; set; }

        public override bool Validate()
        {
            DtoValidator.Validate(this.Target, this);
            return base.IsValid;
        }
    }
}
