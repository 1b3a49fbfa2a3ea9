/*
 * Reads a party's group memberships in one query, with an NPersister opened and disposed within
 * the call.
 */
using System.Collections.Generic;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.DataAccess
{
    public static class PartyUserDAO
    {
        /// <summary>
        /// The party's group memberships, each with its Group loaded.
        /// </summary>
        public static IList<PartyUserEntity> GetGroupsByUserId(int userId)
        {
            using (var persister = new NPersister())
            {
                // The left join fetch loads each membership's Group in the same query. A
                // membership without a group is still returned, with a null Group.
                return persister.CreateQuery("from PartyUserEntity pu left join fetch pu.Group where pu.UserId = :userId")
                    .SetParameter("userId", userId)
                    .List<PartyUserEntity>();
            }
        }
    }
}
