/*
 * Writes product extermination and product return records for a complaint through BaseDAO. An
 * extermination is one row saved directly. A product return is a header row plus one detail row
 * that points to it through the header's Code, and the two are saved together in a transaction.
 * The entity overloads save a row the caller has already built and open no transaction of their
 * own.
 */
using System;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Persister.Transaction;

namespace Dorlevel.CRM.Quataza.BLL
{
    public class ProductExterminationReturnDAO
    {
        public static void CreateNewProductExtermination(int complaintId, int? customerId, int? productId)
        {
            // Builds the entity from the three ids and passes it to the entity overload, so both
            // paths save the same way.
            CreateNewProductExtermination(new BELRORA_ProductExterminationEntity()
            {
                ComplaintId=complaintId,
                CustomerId=customerId,
                ProductId=productId
            });

        }

        public static void CreateNewProductExtermination(BELRORA_ProductExterminationEntity entity)
        {
            BaseDAO.Save(entity);
        }

        public static void CreateNewProductReturn(int complaintId, int? customerId, int? productId,
            string colorPackage, DateTime? productionDate)
        {
      

            // The header and its detail row are saved in one transaction. On failure both are
            // rolled back and the exception is rethrown.
            using (NTransaction transaction = NTransaction.BeginTransaction())
            {
                try
                {
                    var entity = new BELRORA_ProductReturnEntity();
                    entity.ComplaintId = complaintId;
                    entity.ResellerCustomerId = customerId;

                    BaseDAO.Save(entity);

                    var detail = new BELRORA_ProductReturnProductEntity();
                    // This is read after the header's Save, so the detail receives whatever Code
                    // the header holds once it is saved. Saving the detail first would leave
                    // nothing to link to.
                    detail.ProductReturnId = entity.Code;
                    detail.ProductId = productId;
                    detail.ColorPackage = colorPackage;
                    detail.ProductionDate = productionDate;

                    BaseDAO.Save(detail);

                    transaction.Commit();
                }
                catch
                {
                    transaction.Rollback();
                    throw;
                }
            }


        }
        public static void CreateNewProductReturn(BELRORA_ProductReturnEntity entity)
        {
            BaseDAO.Save(entity);
        }
    }
}
