/*
 * Reads and changes basket rows, looked up either by order number or by the account, party and
 * customer triple. Each call opens its own NPersister scope. Lookups return one basket or null.
 * Every write commits before its scope closes, so each call is a separate unit of work. DeActivate
 * and SetStatus both change the Active flag: the first for all baskets of a triple, the second for
 * one order number.
 */
using System.Linq;
using NHibernate.Criterion;
using NHibernate.Transform;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.Quataza.DataAccess
{
    public class WBasketDAO
    {
        public static BELRORA_BasketEntity GetBasketByOrderNo(string orderNo)
        {
            using (var persister = new NPersister())
            {
                string hql = "from BELRORA_BasketEntity where OrderNo = :orderNo";
                var entity = persister.CreateQuery(hql)
                                                       .SetParameter("orderNo", orderNo)
                                                       .SetMaxResults(1).UniqueResult<BELRORA_BasketEntity>();
                return entity;
            }
        }

        public static BELRORA_BasketEntity GetActiveBasket(int accountId, int partyId, int customerId)
        {
            using (var persister = new NPersister())
            {
                // Only baskets with Active = true qualify. If several active baskets exist for one
                // triple, the first row the database returns is used.
                string hql = "from BELRORA_BasketEntity where CustomerId = :CustomerId and AccountId = :AccountId and PartyId = :PartyId and Active = true";
                var entity = persister.CreateQuery(hql)
                                                      .SetParameter("CustomerId", customerId)
                                                      .SetParameter("AccountId", accountId)
                                                      .SetParameter("PartyId", partyId)
                                                      .SetMaxResults(1).UniqueResult<BELRORA_BasketEntity>();
                return entity;
            }
        }

        public static void DeActivate(int accountId, int partyId, int customerId)
        {
            using (var persister = new NPersister())
            {
                // Sets Active to false on every basket of the triple, whatever its current state.
                // Zero matching rows is not an error.
                string hql = "update BELRORA_BasketEntity set Active = :active " +
                                  "where AccountId = :accountId and PartyId = :partyId and CustomerId = :customerId";
                persister.CreateQuery(hql).SetParameter("accountId", accountId)
                                                      .SetParameter("customerId", customerId)
                                                      .SetParameter("partyId", partyId)
                                                      .SetParameter("active", false)
                                                      .ExecuteUpdate();

                persister.Commit();
            }

        }

        public static void Save(BELRORA_BasketEntity basket)
        {
            using (var persister = new NPersister())
            {
                BaseDAO.Save(basket);
                persister.Commit();
            }
        }

        public static void Delete(string orderNo)
        {
            using (var persister = new NPersister())
            {
                // A bulk HQL delete removes every basket with this order number in one statement
                // without loading the entities.
                string hql = "delete BELRORA_BasketEntity where OrderNo = :orderNo";
                persister.CreateQuery(hql).SetParameter("orderNo", orderNo)
                                                       .ExecuteUpdate();
                persister.Commit();
            }
        }

        public static void SetStatus(string orderNo, bool active)
        {
            using (var persister = new NPersister())
            {
                // Unlike DeActivate, this writes the given value and selects baskets by order
                // number instead of by the customer triple.
                string hql = "update BELRORA_BasketEntity b set b.Active = :isActive where b.OrderNo = :orderNo";
                persister.CreateQuery(hql).SetParameter("orderNo", orderNo)
                                                      .SetParameter("isActive", active)
                                                      .ExecuteUpdate();
                persister.Commit();
            }
        }
    }
}
