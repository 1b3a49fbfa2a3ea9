/*
 * Handles the create, edit, delete and list pages for product returns, each made of one return
 * header and its returned-product rows. The create and edit posts first collect every validation
 * error through CheckModel and then write the header and its rows inside one NTransaction,
 * redirecting to Index on success and re-showing the form with the error on failure. The edit form
 * gets its existing rows as a single delimited string built from a child-row query. Every form
 * view also needs SetStatusValues to fill ViewBag.ProductExterminationStatus before it is
 * rendered.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Mvc;
using System.Linq;
using Dorlevel.CRM.Common;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.BLL;
namespace Dorlevel.CRM.Quataza.Controllers
{
    public class ProductReturnController : CRMController
    {
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Shows an empty return form, with the status choices already set in ViewBag.
        /// </summary>
        public ActionResult NewProductReturn()
        {
            SetStatusValues();
            BELRORA_ProductReturnCompositeEntity compositeEntity = new BELRORA_ProductReturnCompositeEntity();
            return View(compositeEntity);
        }

        [HttpPost]
        public ActionResult NewProductReturn(BELRORA_ProductReturnCompositeEntity entity)
        {

            // An empty product list adds an error but does not stop here, so CheckModel still runs
            // and the user sees all problems at once.
            if (entity.ProductReturnProductList.Count == 0)
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate((LangCRMCustomization)493));

            CheckModel(entity.ProductReturn);
            if (ModelState.IsValid)
            {
                // The header and its rows are written in one transaction, so a failing row save
                // also rolls back the header.
                using (var transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        //iade kaydını oluştur.
                        entity.ProductReturn.Status = BELRORA_ProductReturnEntity.StatusEnum.New;
                        // The header is created first because each child row below takes the
                        // header's Code as its ProductReturnId.
                        ProductExterminationReturnDAO.CreateNewProductReturn(entity.ProductReturn);

                        //iade edilen ürünleri oluştur.
                        foreach (var prp in entity.ProductReturnProductList)
                        {
                            prp.ProductReturnId = entity.ProductReturn.Code;
                            BaseDAO.Save(prp);
                        }

                        transaction.Commit();

                        //Listeye geri dön.
                        return Redirect(Url.Action("Index", "../Quataza/ProductReturn"));
                    }
                    catch (Exception ex)
                    {
                        // After the rollback the exception message is shown as a model error, and
                        // control falls through to re-show the form with the posted data.
                        transaction.Rollback();
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }
            // The status list is set again because the view needs it every time it renders,
            // including after a failed post.
            SetStatusValues();
            return View(entity);
        }

        /// <summary>
        /// Loads a return by id and sends its product rows to the view as one string, since the
        /// form rebuilds its product list from StrProductList.
        /// </summary>
        public ActionResult EditProductReturn(int productReturnId)
        {
            var entity = new BELRORA_ProductReturnCompositeEntity();

            var productReturnEntity = BaseDAO.Get<BELRORA_ProductReturnEntity>(productReturnId);
            entity.ProductReturn = productReturnEntity;
            string hql = "from BELRORA_ProductReturnProductEntity where ";

            // The rows are matched on the header's Code, not on productReturnId, and the query
            // reads page 1 with at most 50 rows.
            NCriteria criteria = new NCriteria("ProductReturnId", NCrType.EqualTo, productReturnEntity.Code);
            NCriteriaHqlString criteriaHql = criteria.GetHqlString();
            hql += criteriaHql.Criteria;

            PageOf<BELRORA_ProductReturnProductEntity> pagelist = CRMCommonDAO.PageOf<BELRORA_ProductReturnProductEntity>(
                hql, criteriaHql.Parameters, 1, 50);
            
            // Fields in a record are split by ±, records by Ŧ; for two rows the result looks like
            // 5±NameA±3±Color±Date±Parcel Ŧ 8±NameB±1±Color±Date±Parcel.
            string Delimiter = "±";
            string recordDelimiter = "Ŧ";
            StringBuilder strProductReturnProducts = new StringBuilder("");
            int countProductExtermination = 0;
            foreach (BELRORA_ProductReturnProductEntity row in pagelist.PageOfResultsO)
            {
                strProductReturnProducts.Append(row.ProductId);
                strProductReturnProducts.Append(Delimiter);

                // One extra load per row to get the product name, which is not stored on the
                // return row.
                ProductSimpleEntity prE = BaseDAO.Get<ProductSimpleEntity>(row.ProductId);
                strProductReturnProducts.Append(prE.ProductName);
                strProductReturnProducts.Append(Delimiter);

                strProductReturnProducts.Append(row.Quantity);
                strProductReturnProducts.Append(Delimiter);

                strProductReturnProducts.Append(row.ColorPackage);
                strProductReturnProducts.Append(Delimiter);

                strProductReturnProducts.Append(row.ProductionDate);
                strProductReturnProducts.Append(Delimiter);

                strProductReturnProducts.Append(row.ParcelNo);

                countProductExtermination++;
                // The record separator is left out once the counter reaches pagelist.Total, so the
                // string does not end with Ŧ; with Total 2, it is added after row 1 only.
                if (countProductExtermination != pagelist.Total)
                    strProductReturnProducts.Append(recordDelimiter);

            }

            entity.StrProductList = strProductReturnProducts.ToString();
            SetStatusValues();
            return View(entity);
        }

        [HttpPost]
        public ActionResult EditProductReturn(BELRORA_ProductReturnCompositeEntity entity)
        {
            if (entity.ProductReturnProductList.Count == 0)
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate((LangCRMCustomization)493));

            CheckModel(entity.ProductReturn);
            if (ModelState.IsValid)
            {
                using (var transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        // The header is updated, then all stored rows are deleted and the posted
                        // rows are saved again, rather than being matched one by one.
                        BaseDAO.Update(entity.ProductReturn);
                        //düzenlemede tüm product return productları sil baştan ekle.
                        string hql = "from BELRORA_ProductReturnProductEntity where ";
                        // Stored rows are found by the header's Code, the same key the new rows
                        // are given a few lines below.
                        NCriteria criteria = new NCriteria("ProductReturnId", NCrType.EqualTo, entity.ProductReturn.Code);
                        NCriteriaHqlString criteriaHql = criteria.GetHqlString();
                        hql += criteriaHql.Criteria;
                        PageOf<BELRORA_ProductReturnProductEntity> pagelist = CRMCommonDAO.PageOf<BELRORA_ProductReturnProductEntity>(
                        hql, criteriaHql.Parameters, 1, 50);
                        // The delete reads only the first page of at most 50 rows.
                        foreach (var row in pagelist.PageOfResultsO)
                        {
                            BaseDAO.Delete(row);
                        }

                        // Each posted row is given the header's Code before saving, so the new
                        // rows point to the same return.
                        foreach (var prp in entity.ProductReturnProductList)
                        {
                            prp.ProductReturnId = entity.ProductReturn.Code;
                            BaseDAO.Save(prp);
                        }
                        transaction.Commit();
                        return Redirect(Url.Action("Index", "../Quataza/ProductReturn"));
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }
            SetStatusValues();
            return View(entity);
        }

        /// <summary>
        /// Deletes a return and its product rows, guarded by the anti-forgery token.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteProductReturn(int returnId)
        {
            using (var transaction = NTransaction.BeginTransaction())
            {
                try
                {
                    //cleaning product return products
                    string hql = "from BELRORA_ProductReturnProductEntity where ";
                    // Here the rows are matched on the returnId that was passed in, not on a
                    // loaded header's Code.
                    NCriteria criteria = new NCriteria("ProductReturnId", NCrType.EqualTo, returnId);
                    NCriteriaHqlString criteriaHql = criteria.GetHqlString();
                    hql += criteriaHql.Criteria;

                    PageOf<BELRORA_ProductReturnProductEntity> pagelist = CRMCommonDAO.PageOf<BELRORA_ProductReturnProductEntity>(
                        hql, criteriaHql.Parameters, 1, 50);
                    // Child rows are deleted before the header inside the same transaction, so the
                    // header is never removed while its rows stay.
                    foreach (var row in pagelist.PageOfResultsO)
                    {
                        BaseDAO.Delete(row);
                    }

                    //cleaning product return
                    BELRORA_ProductReturnEntity productReturnEntity = BaseDAO.Get<BELRORA_ProductReturnEntity>(returnId);
                    BaseDAO.Delete(productReturnEntity);

                    transaction.Commit();
                }
                catch
                {
                    // Any error is swallowed after the rollback: the user gets no message and is
                    // sent back to the list in both cases.
                    transaction.Rollback();
                }

            }           

            //her zaman listeye yönlendir.
            return Redirect(Url.Action("Index", "../Quataza/ProductReturn"));
        }

        /// <summary>
        /// Adds a model error for each missing required field and throws nothing, so callers must
        /// check ModelState.IsValid afterwards.
        /// </summary>
        public void CheckModel(BELRORA_ProductReturnEntity entity)
        {
            //müşteri cari
            if (entity.ResellerCustomerId == 0 && entity.ResellerCustomerId != null)
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1008001_0376));

            // A customer object that is not assigned or has a Code of zero or less counts as
            // missing; the || means Code is read only when the object is assigned.
            if (entity.ResellerCustomer.NotAssigned() || entity.ResellerCustomer.Code <= 0)
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1008001_0376));

            //Telefon
            if (entity.Telephone.NotAssigned())
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1008001_0377));

            //İlgili Kişi
            if (entity.ContactPerson.NotAssigned())
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1008001_0378));

            //Adres
            if(entity.Address.NotAssigned())
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1008001_0379));
        }

        /// <summary>
        /// Returns one page of the list partial, newest first, with page 1 and 10 rows per page by
        /// default.
        /// </summary>
        public ActionResult GetProductReturnRecords(int page = 1, int pageSize = 10)
        {
            //retrieving products
            string hql = "from BELRORA_ProductReturnListEntity ";
            NOrder order = new NOrder("InsertDate", NOrderDir.Descending);
            // Appends the NOrder's string form to the HQL, which sorts by InsertDate descending;
            // no query parameters are needed, so null is passed.
            hql += " order by " + order;
            PageOf<BELRORA_ProductReturnListEntity> pagelist = CRMCommonDAO.PageOf<BELRORA_ProductReturnListEntity>(
                hql, null, page, pageSize);

            return View("_ProductReturnRecords", pagelist);
        }

        /// <summary>
        /// Builds the status dropdown values: the key is the status's integer value as a string,
        /// the value is its translated label.
        /// </summary>
        private void SetStatusValues()
        {
            var values = new Dictionary<string, string>();
            // ToInt() + "" turns the enum's integer into a string key, so a status with value 1 is
            // stored under "1".
            values.Add(BELRORA_ProductExterminationEntity.StatusEnum.New.ToInt() + "", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1010000_0530));
            values.Add(BELRORA_ProductExterminationEntity.StatusEnum.Approve.ToInt() + "", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1010000_0531));
            values.Add(BELRORA_ProductExterminationEntity.StatusEnum.Reject.ToInt() + "", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1010000_0532));
            values.Add(BELRORA_ProductExterminationEntity.StatusEnum.InvoiceRequest.ToInt() + "", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1010000_0534));
            values.Add(BELRORA_ProductExterminationEntity.StatusEnum.InvoiceReceived.ToInt() + "", LangTranslator.CrmLangTranslate(LangCRMCustomization.En_1010000_0533));
            ViewBag.ProductExterminationStatus = values;
        }
    }
}
