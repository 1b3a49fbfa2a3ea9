/*
 * Bundles an event, its extension record and an optional int named CustomerDeliveryList into one
 * model. The constructor creates both parts, so neither is null until a caller replaces it.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_EventCompositeEntity : IModel
    {
        public BELRORA_EventCompositeEntity()
        {
            Event = new SimpleEventEntity();
            EventExt = new BELRORA_EventExtEntity();
        }

        public virtual SimpleEventEntity Event { get; set; }
        public virtual BELRORA_EventExtEntity EventExt { get; set; }
        public virtual int? CustomerDeliveryList { get; set; }
    }
}
