/*
 * Declares a project status lookup row whose Code, as text, is its id, and a string-type wrapper
 * over BELRORA_ProjectStatusEnum for mapping that enum.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ProjectStatusEntity : IdCodeNameEntity
    {
        public override string EID
        {
            // Code 3 gives id "3".
            get { return Code.ToString(); }
        }

        public override int Code { get; set; }

        public override string Name { get; set; }
    }

    /// <summary>
    /// NEnumStringType wrapper for BELRORA_ProjectStatusEnum.
    /// </summary>
    public class NEnum_BELRORA_ProjectStatus : NEnumStringType<BELRORA_ProjectStatusEnum>
    {
    }
}
