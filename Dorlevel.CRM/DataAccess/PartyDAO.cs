/*
 * Static reads and writes of party records. Each call opens its own NPersister in a using block,
 * so calls share no state. Parties are looked up by user name or by key, and an update is
 * committed before the persister is disposed.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.DataAccess
{
    public static class PartyDAO
    {
        /// <summary>
        /// The party signing in with the user name, or null.
        /// </summary>
        public static PartyEntity GetPartyByUserName(string userName)
        {
            using (var persister = new NPersister())
            {
                // SetMaxResults(1) keeps UniqueResult to one row even where several parties share
                // the user name, so the first match is returned.
                return persister.CreateQuery("from PartyEntity p where p.UserName = :userName")
                    .SetParameter("userName", userName)
                    .SetMaxResults(1)
                    .UniqueResult<PartyEntity>();
            }
        }

        public static PartyEntity GetPartyById(int partyId)
        {
            using (var persister = new NPersister())
            {
                return persister.Get<PartyEntity>(partyId);
            }
        }

        public static void UpdateParty(PartyEntity party)
        {
            using (var persister = new NPersister())
            {
                persister.Update(party);
                persister.Commit();
            }
        }
    }
}
