/*
 * Looks up a party's copy-mail addresses for one object type with an HQL query, in a persister of
 * its own.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.DataAccess
{
    public static class CCMailDAO
    {
        /// <summary>
        /// The copy addresses of the party's mails of the kind, or null.
        /// </summary>
        public static CCMailEntity GetCCMail(int partyId, ObjectTypeCCMailEnum objectType)
        {
            using (var persister = new NPersister())
            {
                // The enum is bound as a byte to match ObjectTypeByte. Because at most one row is
                // fetched, several matches give one of them without an exception, and with no
                // order by, which one is not fixed.
                return persister.CreateQuery("from CCMailEntity m where m.PartyId = :partyId and m.ObjectTypeByte = :objectType")
                    .SetParameter("partyId", partyId)
                    .SetParameter("objectType", (byte)objectType)
                    .SetMaxResults(1)
                    .UniqueResult<CCMailEntity>();
            }
        }
    }
}
