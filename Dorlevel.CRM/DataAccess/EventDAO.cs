using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.DataAccess
{
    public static class EventDAO
    {
        /// <summary>
        /// Inserts a new event; one without a party becomes the signed-in party's. Its Code is set
        /// when this returns.
        /// </summary>
        public static void SaveEvent(SimpleEventEntity simpleEvent)
        {
            if (!simpleEvent.SPartyId.HasValue)
                simpleEvent.SPartyId = LogonDetail.Current.PartyId;
            using (var persister = new NPersister())
            {
                persister.Save(simpleEvent);
                persister.Commit();
            }
        }
    }
}
