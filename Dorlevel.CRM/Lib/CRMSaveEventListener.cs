using System.Web;
using Dorlevel.CRM.Entity;
using NHibernate.Event;
using NHibernate.Event.Default;

namespace Dorlevel.CRM.Lib
{
    /// <summary>
    /// NHibernate's save listener (hibernate.cfg.xml: event type "save"): a new IHaveCRMStamp
    /// record made during a signed-in request gets the signed-in account.
    /// </summary>
    public class CRMSaveEventListener : DefaultSaveEventListener
    {
        public override void OnSaveOrUpdate(SaveOrUpdateEvent @event)
        {
            var stamped = @event.Entity as IHaveCRMStamp;
            if (stamped != null && !stamped.NoAutoStamp && HttpContext.Current != null && HttpContext.Current.Session != null)
                stamped.AccountId = LogonDetail.Current.AccountId;
            base.OnSaveOrUpdate(@event);
        }
    }
}
