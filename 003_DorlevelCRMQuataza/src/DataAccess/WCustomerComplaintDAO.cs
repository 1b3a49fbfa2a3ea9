/*
 * Persists complaints and the product row of each complaint. Each single save opens an NPersister,
 * saves, commits and returns the same object. The composite update and delete act on the product
 * row and the complaint inside one NTransaction, handling the product row first in both cases. A
 * complaint's product row can be read back by complaint id.
 */
using System.Linq;
using NHibernate;
using Dorlevel.CRM.Quataza.Entity;
using NHibernate.Criterion;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Persister;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Persister.Transaction;

namespace Dorlevel.CRM.Quataza.DataAccess
{
    public class WCustomerComplaintDAO
    {
        public static BELRORA_ComplaintEntity SaveComplaint(BELRORA_ComplaintEntity complaint)
        {
            using (NPersister persister = new NPersister())
            {
                persister.Save(complaint);
                persister.Commit();
            }
            return complaint;
        }

        public static BELRORA_ComplaintProductEntity SaveProductOfComplaint(BELRORA_ComplaintProductEntity product)
        {
            using (NPersister persister = new NPersister())
            {
                persister.Save(product);
                persister.Commit();
            }
            return product;
        }
        /// <summary>
        /// Both rows change in one transaction. On any exception both are rolled back and the
        /// exception is rethrown to the caller.
        /// </summary>
        public static void UpdateCustomerComplaint(BELRORA_CompositeComplaintEntity compositeComp)
        {
            using (NTransaction transaction = NTransaction.BeginTransaction())
            {
                try
                {
                    BaseDAO.Update(compositeComp.BELRORA_CompProd);
                    BaseDAO.Update(compositeComp.BELRORA_Complaint);
                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }
        

        }

        

        public static bool DeleteComplaint(BELRORA_CompositeComplaintEntity compositeComp)
        {
            using (NTransaction transaction = NTransaction.BeginTransaction())
            {
                try
                {
                    // The product row, which refers to its complaint through ComplaintId, is
                    // removed before the complaint itself.
                    BaseDAO.Delete(compositeComp.BELRORA_CompProd);
                    BaseDAO.Delete(compositeComp.BELRORA_Complaint);
                    transaction.Commit();
                    return true;
                }
                catch
                {
                    // Unlike the update, a failure here is not rethrown. The transaction is rolled
                    // back and false is returned, so the caller sees only the boolean.
                    transaction.Rollback();
                    return false;
                }
            }
        }

        public static BELRORA_ComplaintProductEntity GetProductOfComplaint(int? complaintId)
        {
            // Matches product rows on ComplaintId. The value 10 is passed to
            // GetEntitiesByCriteria, and only the first element of the result is returned, or null
            // when the list is empty.
            Conjunction condition = (Conjunction)new Conjunction().Add(Restrictions.Eq("ComplaintId", complaintId));
            var pagedList = BaseDAO.GetEntitiesByCriteria<BELRORA_ComplaintProductEntity>(condition,10);
            var product = pagedList.FirstOrDefault();
            return product;
        }
    }
}
