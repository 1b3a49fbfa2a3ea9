/*
 * Passes a party lookup straight to PartyDAO, returning the entity without mapping it to a dto.
 */
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Business.Common.Party
{
    public static class PartyBL
    {
        /// <summary>
        /// The party, or null.
        /// </summary>
        public static PartyEntity Get(int partyId)
        {
            return PartyDAO.GetPartyById(partyId);
        }
    }
}
