using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Ties BELRORA_TargetPeriodEnum to NEnumStringType; the class adds no members.
    /// </summary>
    public class NEnumTargetPeriod : NEnumStringType<BELRORA_TargetPeriodEnum>
    { }
    
}
