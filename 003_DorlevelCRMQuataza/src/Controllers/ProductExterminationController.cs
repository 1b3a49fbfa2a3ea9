/*
 * Lists, creates, edits and deletes product extermination records. The list actions page records
 * newest first, either all of them or only those inserted by the logged-on party, and both render
 * the partial "_ProductExterminationRecords". The GET form actions put a status-label dictionary
 * into ViewBag before rendering. The POST actions run CheckModel, which collects model errors.
 * They then either save the entity and redirect to Index, or rebuild the status labels and show
 * the form again with the submitted entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Quataza.BLL;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class ProductExterminationController : CRMController
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult GetPartyProductExterminationRecords(int page = 1, int pageSize = 10)
        {
            // The query deliberately ends with "where ". The criteria text added below completes
            // it, so the HQL is only valid once that text is appended.
            string query = @"from BELRORA_ProductExterminationListEntity where ";
            NOrder order = new NOrder("InsertDate", NOrderDir.Desc);
            // Matches InsertUserId against the current logon PartyId. The criterion yields HQL
            // text plus a separate parameter set, and both must reach PageOf together.
            NCriteria cr = new NCriteria("InsertUserId", NCrType.Int, LogonDetail.Current.PartyId, false);
            var nCrHql = cr.GetHqlString();
            query += nCrHql.Criteria;
            // The order is appended after the criteria, so InsertDate descending sorts only the
            // filtered rows.
            query = query + " order by " + order.ToString();
            PageOf<BELRORA_ProductExterminationListEntity> result = CRMCommonDAO.
                PageOf<BELRORA_ProductExterminationListEntity>(query, nCrHql.Parameters, page, pageSize);
            return View("_ProductExterminationRecords", result);
        }
        
        /// <summary>
        /// Unfiltered variant: there is no where clause and the parameters are null, so every
        /// record is paged.
        /// </summary>
        public ActionResult GetProductExterminationRecords(int page = 1, int pageSize = 10)
        {
            string query = @"from BELRORA_ProductExterminationListEntity ";
            NOrder order = new NOrder("InsertDate", NOrderDir.Desc);
            query = query + " order by " + order.ToString();
            PageOf<BELRORA_ProductExterminationListEntity> result = CRMCommonDAO.
                PageOf<BELRORA_ProductExterminationListEntity>(query, null, page, pageSize);
            return View("_ProductExterminationRecords", result);
        }

        public ActionResult NewProductExtermination()
        {
            BELRORA_ProductExterminationEntity entity = new BELRORA_ProductExterminationEntity();
            // Pre-fills the form with the current server time.
            entity.ExterminationDate = DateTime.Now;
            SetStatusValues();
            return View(entity);

        }
        [HttpPost]
        public ActionResult NewProductExtermination(BELRORA_ProductExterminationEntity entity)
        {
            CheckModel(entity);

            // Status is forced to New whatever the form posted. This happens after CheckModel and
            // before the record is created.
            entity.Status = BELRORA_ProductExterminationEntity.StatusEnum.New;
            if (ModelState.IsValid)
            {
                ProductExterminationReturnDAO.CreateNewProductExtermination(entity);
                return RedirectToAction("Index", "../Quataza/ProductExtermination");
            }
            // ViewBag does not survive between requests, so the status labels must be rebuilt
            // before the form is redisplayed with its errors.
            SetStatusValues();
            return View(entity);
        }

        public ActionResult EditProductExtermination(int exterminationId)
        {
            var entity = BaseDAO.Get<BELRORA_ProductExterminationEntity>(exterminationId);
            // This requires the stored record to have a ProductId, since .Value throws on null.
            // The unit found here is passed to the form through ViewBag.Unit.
            ViewBag.Unit = WProductDAO.GetProductUnit(entity.ProductId.Value);
            SetStatusValues();
            return View(entity);
        }
        [HttpPost]
        public ActionResult EditProductExtermination(BELRORA_ProductExterminationEntity entity)
        {
            // Unlike creation, editing keeps whatever Status was posted.
            CheckModel(entity);
            if (ModelState.IsValid)
            {
                BaseDAO.Update(entity);
                return RedirectToAction("Index", "../Quataza/ProductExtermination");
            }
            SetStatusValues();
            return View(entity);
        }

        public ActionResult DeleteProductExtermination(int exterminationId)
        {
            // The record is loaded by id and then the loaded entity is passed to Delete.
            var entity = BaseDAO.Get<BELRORA_ProductExterminationEntity>(exterminationId);
            BaseDAO.Delete(entity);
            return RedirectToAction("Index", "../Quataza/ProductExtermination");
        }

        /// <summary>
        /// Builds five entries keyed by each status's integer value as a string, with the
        /// translated label as the value. Dictionary.Add throws on a duplicate key, so each status
        /// must map to a distinct integer.
        /// </summary>
        private void SetStatusValues()
        {
            Dictionary<string, string> e = new Dictionary<string, string>();
            e.Add(BELRORA_ProductExterminationEntity.StatusEnum.New.ToInt().ToString(),
                          LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination018));
            e.Add(BELRORA_ProductExterminationEntity.StatusEnum.Approve.ToInt().ToString(),
                  LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination019));
            e.Add(BELRORA_ProductExterminationEntity.StatusEnum.Reject.ToInt().ToString(),
            LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination020));
            e.Add(BELRORA_ProductExterminationEntity.StatusEnum.InvoiceRequest.ToInt().ToString(),
            LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination022));
            e.Add(BELRORA_ProductExterminationEntity.StatusEnum.InvoiceReceived.ToInt().ToString(),
            LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination021));
            ViewBag.ProductExterminationStatus = e;
        }

        /// <summary>
        /// Each failed rule adds a model-level error under an empty key. No rule stops the later
        /// ones, so the form shows every message at once.
        /// </summary>
        public void CheckModel(BELRORA_ProductExterminationEntity entity)
        {
            // A product that is present but has Code 0 is rejected. The null check comes first, so
            // a missing product is left to the later rule.
            if (entity.Product != null && entity.Product.Code == 0)
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination_004));
            }
            if (entity.ExterminationReason.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination_005));
            }
            if (entity.ExterminationType.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination_006));
            }
            if (entity.ExterminationLocation.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination_007));
            }
            if (entity.Product.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination_002));
            }
            // Quantity must be assigned and positive: 0 or -5 both add the error.
            if ((entity.ExterminationQuantity.NotAssigned()) || (entity.ExterminationQuantity <= 0))
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.Quataza_ProductExtermination_003));
            }
        }
    }
}
