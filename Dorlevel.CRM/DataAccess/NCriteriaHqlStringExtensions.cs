using System;
using Dorlevel.Framework.Core.Application.Providers;
using Dorlevel.Framework.Core.DataAccess.Criteria;

namespace Dorlevel.CRM.DataAccess
{
    public static class NCriteriaHqlStringExtensions
    {
        /// <summary>
        /// Narrows the query to the records inserted by the users of the signed-in user's node.
        /// </summary>
        public static void AddInsertUserFilter(this NCriteriaHqlString hql)
        {
            AddNodeUserFilter(hql, "InsertUserId");
        }

        /// <summary>
        /// Narrows the query to the records whose party is a user of the signed-in user's node.
        /// </summary>
        public static void AddPartyFilter(this NCriteriaHqlString hql)
        {
            AddNodeUserFilter(hql, "PartyId");
        }

        /// <summary>
        /// Adds the condition to the where clause, before an order by clause where the text has one.
        /// </summary>
        private static void AddNodeUserFilter(NCriteriaHqlString hql, string property)
        {
            const string parameter = "filterNodeId";
            var condition = property + " in (select p.Code from PartyEntity p where p.NodeId = :" + parameter + ")";
            var text = hql.Criteria ?? string.Empty;
            var orderAt = text.IndexOf(" order by", StringComparison.OrdinalIgnoreCase);
            var order = orderAt < 0 ? string.Empty : text.Substring(orderAt);
            if (orderAt >= 0)
                text = text.Substring(0, orderAt);
            if (text.Trim().Length == 0)
                text = condition;
            else if (text.IndexOf(" where ", StringComparison.OrdinalIgnoreCase) >= 0)
                text += " and " + condition;
            else
                text += " where " + condition;
            hql.Criteria = text + order;
            hql.Parameters[parameter] = NContext.Get<int>(NContext.NodeIdKey);
        }
    }
}
