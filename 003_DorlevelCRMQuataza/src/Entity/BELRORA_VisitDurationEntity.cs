/*
 * Maps a visit duration lookup row in which DurationId, as text, is the entity id and
 * DurationValue holds an int. It also declares the string-type wrapper for the duration enum.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_VisitDurationEntity : NEntity
    {
        public BELRORA_VisitDurationEntity()
        { }

        public override string EID
        {
            // DurationId 4 gives id "4"; DurationValue plays no part in the id.
            get { return DurationId.ToString(); }
        }

        public virtual int DurationId { get; set; }
        public virtual int DurationValue { get; set; }
    }

    /// <summary>
    /// NEnumStringType wrapper for VisitDurationResellerCustomerVisitEnum, the type of
    /// BELRORA_EventExtEntity.VisitDuration.
    /// </summary>
    public class NEnumVisitDurationResellerCustomerVisit : NEnumStringType<VisitDurationResellerCustomerVisitEnum>
    {
        public NEnumVisitDurationResellerCustomerVisit()
        { }
    }
}
