/*
 * Stores baskets as BELRORA_BasketEntity rows keyed by order number, with the whole basket
 * serialized to XML. Each method opens its own NPersister and commits once before disposing it.
 * Save inserts a new active row, Update overwrites the XML of existing rows, and ActivateOnly
 * leaves one order number active.
 */
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.Framework.Persister;
using NHibernate;

namespace Dorlevel.CRM.Quataza.BusinessLogic
{
    public class WBasketBL
    {
        public static void Save(BasketContainer basketContainer)
        {
            using (var persister = new NPersister())
            {
                var entity = new BELRORA_BasketEntity
                                 {
                                     PartyId = basketContainer.Header.PartyId,
                                     OrderNo = basketContainer.Header.OrderNo,
                                     XmlData = basketContainer.Serialize(),
                                     Active = true
                                 };

                // Every new row starts with Active true; only ActivateOnly switches other rows
                // off.
                WBasketDAO.Save(entity);
                persister.Commit();
            }
        }

        public static void Update(BasketContainer basketContainer)
        {
            using (var persister = new NPersister())
            {
                // The HQL update touches every row with this OrderNo and changes only XmlData;
                // PartyId and Active keep their stored values.
                const string hql = "update BELRORA_BasketEntity b set b.XmlData = :xmlData where b.OrderNo = :orderNo";

                persister.CreateQuery(hql)
                    .SetParameter("orderNo", basketContainer.Header.OrderNo)
                    .SetParameter("xmlData", basketContainer.Serialize())
                    .ExecuteUpdate();

                persister.Commit();
            }
        }

        public static void ActivateOnly(string orderNo)
        {
            using (var persister = new NPersister())
            {
                // First clears Active on every row whose OrderNo differs, whatever its party, then
                // sets it on the rows matching orderNo.
                var hql = "update BELRORA_BasketEntity b set b.Active = :isActive where b.OrderNo <> :orderNo";

                persister.CreateQuery(hql)
                    .SetParameter("orderNo", orderNo)
                    .SetParameter("isActive", false)
                    .ExecuteUpdate();

                hql = "update BELRORA_BasketEntity b set b.Active = :isActive where b.OrderNo = :orderNo";

                persister.CreateQuery(hql)
                    .SetParameter("orderNo", orderNo)
                    .SetParameter("isActive", true)
                    .ExecuteUpdate();

                persister.Commit();
            }
        }
    }
}
