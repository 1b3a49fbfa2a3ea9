/*
 * Loads one product by its key through a persister that is opened and disposed within the call.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.DataAccess
{
    public static class ProductDAO
    {
        /// <summary>
        /// The product, or null.
        /// </summary>
        public static ProductEntity GetByID(int productId)
        {
            using (var persister = new NPersister())
            {
                return persister.Get<ProductEntity>(productId);
            }
        }
    }
}
