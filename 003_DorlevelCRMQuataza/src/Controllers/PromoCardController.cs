/*
 * Handles promo card requests of five kinds. An integer type picks the validation rules, the
 * dropdown data and the view name. A GET to NewPromoCardRequest first saves a draft with State 0,
 * because the POST can only update an entity that already exists and belongs to the user. The POST
 * then checks ownership with OwnRequest, validates with CheckModel and marks the draft Started
 * with State 1. Edits and deletes also go through OwnRequest, and edits are accepted only while
 * the status is still Started. The record actions page through request rows newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Web.Attributes;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Quataza.Common;
using Dorlevel.CRM.Quataza.Business;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Business;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Common.Util;

namespace Dorlevel.CRM.Quataza.Controllers
{
    /// <summary>
    /// MVC controller built on CRMController. It keeps no fields, so each action reads the type,
    /// the stored entity and the logged-on party afresh per request.
    /// </summary>
    public class PromoCardController : CRMController
    {
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Opens the form for a new request of the given type. The draft saved here is the row the
        /// POST later looks up by PromoCardId, so showing the form already creates a row even if
        /// the user never submits.
        /// </summary>
        public ActionResult NewPromoCardRequest(int promoCardType)
        {
            BELRORA_PromoCardEntity promoCardEntity = new BELRORA_PromoCardEntity();
            // State 0 marks the row as a draft; the POST raises it to 1 only after validation
            // passes.
            promoCardEntity.State = 0;
            promoCardEntity.PromoCardTypeId = promoCardType;
            BaseDAO.Save(promoCardEntity);

            ViewBag.promoCardType = promoCardType;
            // Fills ViewBag.PromoSpecTypes and ViewBag.PromoQuantity for this type. The same three
            // ViewBag steps repeat wherever the form is rendered again.
            prepareFormValues(promoCardType);

            // For a type outside the five cases, both the view name and the title come back empty.
            ViewBag.PromoCardPage = getReturnViewName(promoCardType);
            ViewBag.PromoCardPageTitle = getReturnViewTitle(promoCardType);
            return View(promoCardEntity);
        }

        [HttpPost]
        public ActionResult NewPromoCardRequest(BELRORA_PromoCardEntity promoCardEntity, int promoCardType)
        {
            // Unknown ids and drafts owned by another party both give 404, so a draft can only be
            // completed by the party recorded as its inserter.
            if (OwnRequest(promoCardEntity.PromoCardId) == null)
                return HttpNotFound();
            // CheckModel adds its messages to ModelState, so it must run before IsValid is read.
            // Binding errors already in ModelState also block the save.
            CheckModel(promoCardEntity, promoCardType);
            if (ModelState.IsValid)
            {
                // The update runs in its own transaction. On any exception it is rolled back and
                // rethrown, so the caller sees the original error and the stored row is left as it
                // was.
                using (NTransaction transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        promoCardEntity.PromoCardTypeId = promoCardType;
                        promoCardEntity.StatusId = BELRORA_PromoCardEntity.StatusPromoCardEnum.Started;
                        promoCardEntity.State = 1;
                        // InsertDate is stamped here, at submission, rather than when the draft
                        // was saved by the GET.
                        promoCardEntity.InsertDate = DateTime.Now;
                        BaseDAO.Update(promoCardEntity);
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
            else
            {
                // On failure the form is rebuilt with the same ViewBag data as the GET, so the
                // posted values and error messages can be shown again; nothing is written.
                ViewBag.promoCardType = promoCardType;
                prepareFormValues(promoCardType);

                ViewBag.PromoCardPage = getReturnViewName(promoCardType);
                ViewBag.PromoCardPageTitle = getReturnViewTitle(promoCardType);
                return View(promoCardEntity);
            }
            // Success goes back to the Index page.
            return RedirectToAction("Index", "../Quataza/PromoCard");
        }

        /// <summary>
        /// Loads a request by id for editing. The title uses the edit wording because isPageTypeNew
        /// is passed as false.
        /// </summary>
        public ActionResult EditPromoCardRequest(int promoCardId)
        {
            BELRORA_PromoCardEntity promoCardEntity = BaseDAO.Get<BELRORA_PromoCardEntity>(promoCardId);
            ViewBag.promoCardType = promoCardEntity.PromoCardTypeId;
            // True once the status has moved past Started. The POST rejects edits in that state,
            // so this flag lets the view know the request is no longer editable.
            ViewBag.requestProcessed = promoCardEntity.StatusId != BELRORA_PromoCardEntity.StatusPromoCardEnum.Started;
            prepareFormValues(promoCardEntity.PromoCardTypeId);

            ViewBag.PromoCardPage = getReturnViewName(promoCardEntity.PromoCardTypeId);
            ViewBag.PromoCardPageTitle = getReturnViewTitle(promoCardEntity.PromoCardTypeId, false);

            return View(promoCardEntity);
        }

        [HttpPost]
        public ActionResult EditPromoCardRequest(BELRORA_PromoCardEntity promoCardEntity, int promoCardType)
        {
            BELRORA_PromoCardEntity storedEntity = OwnRequest(promoCardEntity.PromoCardId);
            // Missing, foreign and already processed requests all answer 404.
            if (storedEntity == null || storedEntity.StatusId != BELRORA_PromoCardEntity.StatusPromoCardEnum.Started)
                return HttpNotFound();
            // The request's state and owner stay as stored; the form changes only what it shows.
            promoCardEntity.State = storedEntity.State;
            promoCardEntity.StatusByte = storedEntity.StatusByte;
            promoCardEntity.InsertUserId = storedEntity.InsertUserId;
            promoCardEntity.InsertDate = storedEntity.InsertDate;
            // Validation runs after the stored fields are copied back, so it checks the merged
            // entity.
            CheckModel(promoCardEntity, promoCardType);
            if (ModelState.IsValid)
            {
                // Saved without any State or status change, so the request stays Started and can
                // be edited again.
                BaseDAO.Update(promoCardEntity);
            }
            else
            {
                ViewBag.promoCardType = promoCardType;
                prepareFormValues(promoCardType);
                ViewBag.PromoCardPage = getReturnViewName(promoCardType);
                // The edit title is kept on a failed post as well.
                ViewBag.PromoCardPageTitle = getReturnViewTitle(promoCardType, false);
                return View(promoCardEntity);
            }
            return RedirectToAction("Index", "../Quataza/PromoCard");
        }

        /// <summary>
        /// Lists the current party's own requests of one type, a page at a time, newest RequestDate
        /// first. The HQL is built from the entity name, the criteria text produced by NCriteria
        /// and the order clause, while the values travel separately in cs.Parameters. The partial
        /// view name is derived from the type: PLATE, for example, gives _PlateRequestRecords.
        /// </summary>
        public ActionResult GetPartyPromoCardRequestRecords(int type, int page = 1, int pageSize = 10)
        {
            string hql = "from BELRORA_PromoCardRequestEntity where ";
            NCriteria c = new NCriteria("PromoCardTypeId", NCrType.Equal, type);
            // Adds, through &=, a condition that compares InsertUserId with the logged-on party.
            c &= new NCriteria("InsertUserId", Dorlevel.CRM.Lib.LogonDetail.Current.PartyId);
            NOrder o = new NOrder("RequestDate", NOrderDir.DESC);
            NCriteriaHqlString cs = c.GetHqlString();
            hql += cs.Criteria;
            hql += " order by " + o.ToString();
            PageOf<BELRORA_PromoCardRequestEntity> pageOf = CRMCommonDAO.PageOf<BELRORA_PromoCardRequestEntity>(hql, cs.Parameters, page, pageSize);

            return View("_" + getReturnViewName(type) + "Records", pageOf);
        }

        /// <summary>
        /// Runs the same query as GetPartyPromoCardRequestRecords but without the InsertUserId
        /// condition, so it pages through requests of the type from every party.
        /// </summary>
        public ActionResult GetPromoCardRequestRecords(int type, int page = 1, int pageSize = 10)
        {
            string hql = "from BELRORA_PromoCardRequestEntity where ";
            NCriteria c = new NCriteria("PromoCardTypeId", NCrType.Equal, type);
            NOrder o = new NOrder("RequestDate", NOrderDir.DESC);
            NCriteriaHqlString cs = c.GetHqlString();
            hql += cs.Criteria;
            hql += " order by " + o.ToString();
            PageOf<BELRORA_PromoCardRequestEntity> pageOf = CRMCommonDAO.PageOf<BELRORA_PromoCardRequestEntity>(hql, cs.Parameters, page, pageSize);

            return View("_" + getReturnViewName(type) + "Records", pageOf);
        }

        /// <summary>
        /// Adds type-specific errors to ModelState and returns nothing; callers read
        /// ModelState.IsValid afterwards. Errors use the empty key, so they are model-level rather
        /// than tied to a field. A type outside the five cases gets no checks.
        /// </summary>
        public void CheckModel(BELRORA_PromoCardEntity promoCardEntity, int promoCardType)
        {
            switch (promoCardType)
            {
                // PROMOTION and NUMBERED stop at the first failure. A missing quantity skips the
                // spec check, so at most one message is added.
                case BELRORA_PromoCardEntity.PromoCardType.PROMOTION:
                    if (promoCardEntity.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PromoQuantityCanNotBeNull.Translate());
                        break;
                    }
                    // The spec id counts as missing when its text form is empty.
                    if ("" == promoCardEntity.PromoCardSpecId.ToString())
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PleaseSelectAPromoCardType.Translate());
                        break;
                    }
                    break;
                case BELRORA_PromoCardEntity.PromoCardType.NUMBERED:
                    if (promoCardEntity.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PromoQuantityCanNotBeNull.Translate());
                        break;
                    }
                    if ("" == promoCardEntity.PromoCardSpecId.ToString())
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PleaseSelectAPromoCardType.Translate());
                        break;
                    }
                    break;
                // CANVAS reports quantity and size problems together. Height and width must both
                // be set and greater than zero, so a height of 0, or a width left unset, fails.
                case BELRORA_PromoCardEntity.PromoCardType.CANVAS:
                    if (promoCardEntity.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PromoQuantityCanNotBeNull.Translate());
                    }
                    if (promoCardEntity.Height.NotAssigned() || promoCardEntity.Height <= 0 || promoCardEntity.Width.NotAssigned() || promoCardEntity.Width <= 0)
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PromoHeightWidth.Translate());
                    }
                    break;
                // COLOURING checks quantity and Measurement and adds both messages when both are
                // missing.
                case BELRORA_PromoCardEntity.PromoCardType.COLOURING:
                    if (promoCardEntity.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PromoQuantityCanNotBeNull.Translate());
                    }
                    if (promoCardEntity.Measurement.NotAssigned())
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PromoMeasurement.Translate());
                        break;
                    }
                    break;
                // PLATE uses the same quantity and size rule as CANVAS.
                case BELRORA_PromoCardEntity.PromoCardType.PLATE:
                    if (promoCardEntity.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PromoQuantityCanNotBeNull.Translate());
                    }
                    if (promoCardEntity.Height.NotAssigned() || promoCardEntity.Height <= 0 || promoCardEntity.Width.NotAssigned() || promoCardEntity.Width <= 0)
                    {
                        ModelState.AddModelError("", LangCRMCustomization.PromoHeightWidth.Translate());
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Puts the dropdown choices for one type into ViewBag. PromoSpecTypes maps spec id to
        /// description and is set for PROMOTION, NUMBERED and CANVAS only; PromoQuantity is set for
        /// all five types. Every dictionary starts with an empty key for the placeholder.
        /// Dictionary.Add throws on a repeated key, so spec ids must not clash with that key or
        /// with the Other value.
        /// </summary>
        void prepareFormValues(int promoCardType)
        {
            switch (promoCardType)
            {
                case BELRORA_PromoCardEntity.PromoCardType.PROMOTION:
                    string hql = "from BELRORA_PromoCardSpecEntity where ";
                    NOrder order = new NOrder("SpecDesc", NOrderDir.ASC);
                    NCriteria c = new NCriteria("TypeId", NCrType.Equal, BELRORA_PromoCardSpecEntity.PromoSpecTypeEnum.PROMOTION);
                    NCriteriaHqlString cs = c.GetHqlString();
                    hql += cs.Criteria;
                    hql += " order by " + order.ToString();
                    // Only the first page of ten specs, sorted by SpecDesc, is read, so at most
                    // ten specs appear before the Other entry.
                    PageOf<BELRORA_PromoCardSpecEntity> promoPageOf = CRMCommonDAO.PageOf<BELRORA_PromoCardSpecEntity>(hql, cs.Parameters, 1, 10);
                    Dictionary<string, string> _dicPromoSpecs = new Dictionary<string, string>();
                    _dicPromoSpecs.Add("", LangCRM.PleaseSelect.Translate());
                    foreach (BELRORA_PromoCardSpecEntity promoCardSpecEntity in promoPageOf.PageOfResults)
                        _dicPromoSpecs.Add(promoCardSpecEntity.SpecId + "", promoCardSpecEntity.SpecDesc);
                    // PROMOTION and NUMBERED end the spec list with an Other choice; the CANVAS
                    // list has none.
                    _dicPromoSpecs.Add(Catalog.QuatazaCatalogs.Constants.TypeSpecOtherValue, LangCRMCustomization.Other.Translate());
                    ViewBag.PromoSpecTypes = _dicPromoSpecs;

                    Dictionary<string, string> _dicQuantity = new Dictionary<string, string>();
                    _dicQuantity.Add("", LangCRM.PleaseSelect.Translate());
                    // Quantities run from 1 to the type's maximum, used as both text keys and
                    // labels. With a maximum of 3, the keys are "", "1", "2" and "3". A maximum of
                    // 0 or less leaves only the placeholder.
                    for (int i = 0; i < Catalog.QuatazaCatalogs.Constants.PromoCardMaximumPromotionQuantity; i++)
                        _dicQuantity.Add((i + 1) + "", (i + 1) + "");
                    ViewBag.PromoQuantity = _dicQuantity;
                    break;
                case BELRORA_PromoCardEntity.PromoCardType.NUMBERED:
                    string hqlNumbered = "from BELRORA_PromoCardSpecEntity where ";
                    NOrder orderNumbered = new NOrder("SpecDesc", NOrderDir.ASC);
                    NCriteria cNumbered = new NCriteria("TypeId", NCrType.Equal, BELRORA_PromoCardSpecEntity.PromoSpecTypeEnum.NUMBERED);
                    NCriteriaHqlString csNumbered = cNumbered.GetHqlString();
                    hqlNumbered += csNumbered.Criteria;
                    hqlNumbered += " order by " + orderNumbered.ToString();
                    PageOf<BELRORA_PromoCardSpecEntity> numberedPageOf = CRMCommonDAO.PageOf<BELRORA_PromoCardSpecEntity>(hqlNumbered, csNumbered.Parameters, 1, 10);
                    Dictionary<string, string> _dicNumberedSpecs = new Dictionary<string, string>();
                    _dicNumberedSpecs.Add("", LangCRM.PleaseSelect.Translate());
                    foreach (BELRORA_PromoCardSpecEntity promoCardSpecEntity in numberedPageOf.PageOfResults)
                        _dicNumberedSpecs.Add(promoCardSpecEntity.SpecId + "", promoCardSpecEntity.SpecDesc);
                    _dicNumberedSpecs.Add(Catalog.QuatazaCatalogs.Constants.TypeSpecOtherValue, LangCRMCustomization.Other.Translate());
                    ViewBag.PromoSpecTypes = _dicNumberedSpecs;

                    Dictionary<string, string> _dicNumberedQuantity = new Dictionary<string, string>();
                    _dicNumberedQuantity.Add("", LangCRM.PleaseSelect.Translate());
                    for (int i = 0; i < Catalog.QuatazaCatalogs.Constants.PromoCardMaximumNumberedCardQuantity; i++)
                        _dicNumberedQuantity.Add((i + 1) + "", (i + 1) + "");
                    ViewBag.PromoQuantity = _dicNumberedQuantity;
                    break;
                case BELRORA_PromoCardEntity.PromoCardType.CANVAS:
                    string hqlCanvas = "from BELRORA_PromoCardSpecEntity where ";
                    NOrder orderCanvas = new NOrder("SpecDesc", NOrderDir.ASC);
                    NCriteria cCanvas = new NCriteria("TypeId", NCrType.Equal, BELRORA_PromoCardSpecEntity.PromoSpecTypeEnum.CANVAS);
                    NCriteriaHqlString csCanvas = cCanvas.GetHqlString();
                    hqlCanvas += csCanvas.Criteria;
                    hqlCanvas += " order by " + orderCanvas.ToString();
                    PageOf<BELRORA_PromoCardSpecEntity> canvasPageOf = CRMCommonDAO.PageOf<BELRORA_PromoCardSpecEntity>(hqlCanvas, csCanvas.Parameters, 1, 10);
                    Dictionary<string, string> _dicCanvasSpecs = new Dictionary<string, string>();
                    _dicCanvasSpecs.Add("", LangCRM.PleaseSelect.Translate());
                    foreach (BELRORA_PromoCardSpecEntity promoCardSpecEntity in canvasPageOf.PageOfResults)
                        _dicCanvasSpecs.Add(promoCardSpecEntity.SpecId + "", promoCardSpecEntity.SpecDesc);
                    ViewBag.PromoSpecTypes = _dicCanvasSpecs;

                    Dictionary<string, string> _dicCanvasQuantity = new Dictionary<string, string>();
                    _dicCanvasQuantity.Add("", LangCRM.PleaseSelect.Translate());
                    // Each type has its own maximum constant; the loop builds the list the same
                    // way as for PROMOTION.
                    for (int i = 0; i < Catalog.QuatazaCatalogs.Constants.PromoCardMaximumCanvasQuantity; i++)
                        _dicCanvasQuantity.Add((i + 1) + "", (i + 1) + "");
                    ViewBag.PromoQuantity = _dicCanvasQuantity;
                    break;
                case BELRORA_PromoCardEntity.PromoCardType.COLOURING:
                    Dictionary<string, string> _dicColouringQuantity = new Dictionary<string, string>();
                    _dicColouringQuantity.Add("", LangCRM.PleaseSelect.Translate());
                    for (int i = 0; i < Catalog.QuatazaCatalogs.Constants.PromoCardMaximumColouringQuantity; i++)
                        _dicColouringQuantity.Add((i + 1) + "", (i + 1) + "");
                    ViewBag.PromoQuantity = _dicColouringQuantity;
                    break;
                case BELRORA_PromoCardEntity.PromoCardType.PLATE:
                    Dictionary<string, string> _dicPlateQuantity = new Dictionary<string, string>();
                    _dicPlateQuantity.Add("", LangCRM.PleaseSelect.Translate());
                    for (int i = 0; i < Catalog.QuatazaCatalogs.Constants.PromoCardMaximumPlateQuantity; i++)
                        _dicPlateQuantity.Add((i + 1) + "", (i + 1) + "");
                    ViewBag.PromoQuantity = _dicPlateQuantity;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deletes one of the user's own requests, in any status. The anti-forgery token is checked
        /// before the action runs.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeletePromoCardRequest(int promoCardId)
        {
            BELRORA_PromoCardEntity promoCardEntity = OwnRequest(promoCardId);
            if (promoCardEntity == null)
                return HttpNotFound();
            BaseDAO.Delete(promoCardEntity);
            return RedirectToAction("Index", "../Quataza/PromoCard");
        }

        /// <summary>
        /// The stored request when it is one of the user's own, as the request lists show them; else null.
        /// </summary>
        private static BELRORA_PromoCardEntity OwnRequest(int promoCardId)
        {
            BELRORA_PromoCardEntity promoCardEntity = BaseDAO.Get<BELRORA_PromoCardEntity>(promoCardId);
            // Returns null both for a missing id and for another party's request, so callers
            // cannot tell these apart and answer 404 either way.
            return promoCardEntity != null && promoCardEntity.InsertUserId == LogonDetail.Current.PartyId ? promoCardEntity : null;
        }

        /// <summary>
        /// Maps a type to the view name stored in ViewBag.PromoCardPage. With a leading underscore
        /// and a trailing "Records", the same name selects the list partial. Unknown types give an
        /// empty name.
        /// </summary>
        string getReturnViewName(int promoCardType)
        {
            string returnViewName = "";
            switch (promoCardType)
            {
                case BELRORA_PromoCardEntity.PromoCardType.PROMOTION:
                    returnViewName = "PromotionRequest";
                    break;
                case BELRORA_PromoCardEntity.PromoCardType.NUMBERED:
                    returnViewName = "NumberedCardRequest";
                    break;
                case BELRORA_PromoCardEntity.PromoCardType.CANVAS:
                    returnViewName = "CanvasRequest";
                    break;
                case BELRORA_PromoCardEntity.PromoCardType.COLOURING:
                    returnViewName = "ColouringRequest";
                    break;
                case BELRORA_PromoCardEntity.PromoCardType.PLATE:
                    returnViewName = "PlateRequest";
                    break;
                default:
                    break;
            }
            return returnViewName;
        }

        /// <summary>
        /// Picks the translated page title. The new-request wording is used when isPageTypeNew is
        /// true, which is the default used by NewPromoCardRequest; the edit wording is used when it
        /// is false. Unknown types give an empty title.
        /// </summary>
        string getReturnViewTitle(int promoCardType, bool isPageTypeNew = true)
        {
            string returnViewTitle = "";
            if (isPageTypeNew)
            {
                switch (promoCardType)
                {
                    case BELRORA_PromoCardEntity.PromoCardType.PROMOTION:
                        returnViewTitle = LangCRMCustomization.YeniTanitimKarti.Translate();
                        break;
                    case BELRORA_PromoCardEntity.PromoCardType.NUMBERED:
                        returnViewTitle = LangCRMCustomization.NumeratedPromoCardRequest.Translate();
                        break;
                    case BELRORA_PromoCardEntity.PromoCardType.CANVAS:
                        returnViewTitle = LangCRMCustomization.CanvasPromoCardRequest.Translate();
                        break;
                    case BELRORA_PromoCardEntity.PromoCardType.COLOURING:
                        returnViewTitle = LangCRMCustomization.YeniBoyamaTalebi.Translate();
                        break;
                    case BELRORA_PromoCardEntity.PromoCardType.PLATE:
                        returnViewTitle = LangCRMCustomization.YeniPlakaTalebi.Translate();
                        break;
                    default:
                        break;

                }
            }
            else
            {
                switch (promoCardType)
                {
                    case BELRORA_PromoCardEntity.PromoCardType.PROMOTION:
                        returnViewTitle = LangCRMCustomization.DuzenleTanitimKartiTalebi.Translate();
                        break;
                    case BELRORA_PromoCardEntity.PromoCardType.NUMBERED:
                        returnViewTitle = LangCRMCustomization.EditNumberedCard.Translate();
                        break;
                    case BELRORA_PromoCardEntity.PromoCardType.CANVAS:
                        returnViewTitle = LangCRMCustomization.EditCanvas.Translate();
                        break;
                    case BELRORA_PromoCardEntity.PromoCardType.COLOURING:
                        returnViewTitle = LangCRMCustomization.DuzenleBoyamaTalebi.Translate();
                        break;
                    case BELRORA_PromoCardEntity.PromoCardType.PLATE:
                        returnViewTitle = LangCRMCustomization.DuzenleTabelaTalebi.Translate();
                        break;
                    default:
                        break;

                }
            }

            return returnViewTitle;
        }

        /// <summary>
        /// Hands off to List on the PromoCardDocument controller, passing matchId through as a
        /// route value.
        /// </summary>
        public ActionResult List(int matchId)
        {
            return RedirectToAction("List", "../Quataza/PromoCardDocument", new { matchId = matchId });
        }

    }
}
