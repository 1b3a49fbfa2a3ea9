/*
 * Maps a visit reason lookup row in which ReasonId, as text, is the entity id and ReasonDesc holds
 * its text. It also declares the string-type wrapper for the reason enum.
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
    public class BELRORA_VisitReasonEntity : NEntity
    {
        public BELRORA_VisitReasonEntity()
        { }

        public override string EID
        {
            // ReasonId 5 gives id "5"; ReasonDesc plays no part in the id.
            get { return ReasonId.ToString(); }
        }

        public virtual int ReasonId { get; set; }
        public virtual string ReasonDesc { get; set; }
    }

    /// <summary>
    /// NEnumStringType wrapper for VisitReasonResellerCustomerVisitEnum, the type of
    /// BELRORA_EventExtEntity.VisitReason.
    /// </summary>
    public class NEnumVisitReasonResellerCustomerVisit : NEnumStringType<VisitReasonResellerCustomerVisitEnum>
    {
        public NEnumVisitReasonResellerCustomerVisit()
        { }
    }
}
