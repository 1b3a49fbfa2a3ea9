/*
 * Handles creating, editing, deleting and listing promo card requests of several types, and sends
 * a mail when a request's status changes. Creating a request takes two steps: the GET action saves
 * a draft record, and the POST action completes that same record. Each grid action passes its type
 * to InnerGetRequests, which adds type, role-based visibility and ordering clauses to the grid
 * query. The static helpers build dropdown lists of specs and quantities for a type. Edits that
 * change the status build a mail body before the update is committed, and the mail is sent only
 * after the commit succeeds.
 */
namespace Dorlevel.CRM.Quataza.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;
    using Dorlevel.CRM.Business;
    using Dorlevel.CRM.Common;
    using Dorlevel.CRM.DataAccess;
    using Dorlevel.CRM.Dto;
    using Dorlevel.CRM.Entity;
    using Dorlevel.CRM.Entity.Customer;
    using Dorlevel.CRM.Lib;
    using Dorlevel.CRM.Resource;
    using Dorlevel.CRM.Quataza.Configurator;
    using Dorlevel.CRM.Quataza.Dto;
    using Dorlevel.CRM.Quataza.Entity;
    using Dorlevel.CRM.Quataza.Lib;
    using Dorlevel.CRM.Quataza.Web;
    using Dorlevel.CRM.Web.Mvc;
    using Dorlevel.Common.Products.Mvc;
    using Dorlevel.Framework.Core.DataAccess;
    using Dorlevel.Framework.Core.DataAccess.Criteria;
    using Dorlevel.Framework.Core.DataAccess.Result;
    using Dorlevel.Framework.Persister.Transaction;
    using Dorlevel.Framework.Resource;
    using Dorlevel.Framework.Utils.Extensions;
    using Dorlevel.Framework.Web.Configuration;
    using Dorlevel.Framework.Web.Mvc;

    /// <summary>
    /// Dorlevel.CRM.Quataza.PromoCard2Controller implementation used for Mvc web request.
    /// </summary>
    public class PromoCard2Controller : CRM2Controller
    {
        /// <summary>
        /// ActionMethod for "PromoCard2/Index" request.
        /// </summary>
        /// <returns>PartialView that creates headers for subview tabs</returns>
        public ActionResult Index(int selectedTab = 0)
        {
            // The view reads the index of the tab to open from the ViewBag; the POST actions
            // supply it after a redirect.
            base.ViewBag.SelectedTab = selectedTab;
            return this.NView();
        }

        /// <summary>
        /// Saves a draft record at once, with State 0, so that the form already works on a
        /// persisted row with a key. The POST overload then updates this row instead of inserting a
        /// new one.
        /// </summary>
        public ActionResult NewPromotion(PromoCardTypeEnum type)
        {
            // The draft carries only its type and State 0. All other fields stay unset until the
            // form is posted.
            var dataObject = new BELRORA_PromoCardEntity();
            dataObject.PromoCardTypeId = type.ToInt();
            dataObject.State = 0;
            BaseDAO.Save(dataObject);
            return this.NView(dataObject);
        }

        [HttpPost]
        public ActionResult NewPromotion(BELRORA_PromoCardEntity model)
        {
            // The DTO wraps the posted entity so that Validate can check it and collect
            // notifications. Those notifications go back with either the redirect or the JSON
            // response.
            var dtoObject = new BELRORA_PromoCardDto { PromoCard = model };

            if (dtoObject.Validate())
            {
                var operation = NTransaction.BeginTransaction();
                try
                {
                    // A chosen spec id above zero replaces any free-text "other" spec, so
                    // PromoCardSpecOther is cleared. A null or non-positive id keeps the free
                    // text.
                    if (model.PromoCardSpecId.Assigned())
                    {
                        if ((model.PromoCardSpecId > 0) && (model.PromoCardSpecId != null))
                        {
                            model.PromoCardSpecOther = null;
                        }
                    }

                    // Posting moves the draft out of State 0 and marks it Started. InsertDate is
                    // set here, on completion, and not when the draft was saved.
                    model.StatusId = BELRORA_PromoCardEntity.StatusPromoCardEnum.Started;
                    model.State = 1;
                    model.InsertDate = DateTime.Now;
                    BaseDAO.Update(model);
                    operation.Commit();

                    // The tab index is the type id minus one. For example, a request with
                    // PromoCardTypeId 3 redirects to Index with selectedTab 2.
                    return base.NRedirect(this.Url.Action("Index", "../Quataza/PromoCard2", new { selectedTab = model.PromoCardTypeId - 1 }), dtoObject.Notifications);
                }
                catch (Exception ex)
                {
                    // On failure the transaction is rolled back and the exception message becomes
                    // an error notification. Control then falls through to the JSON response
                    // below.
                    operation.Rollback();
                    dtoObject.AddError(ex.Message);
                }
                finally
                {
                    if (operation != null)
                    {
                        operation.Dispose();
                    }
                }
            }
            // Reached when validation fails or the update throws. It returns the posted model with
            // its notifications and does not redirect.
            return base.NJson(model, dtoObject.Notifications);
        }

        /// <summary>
        /// Edit bağlantılarda açılan pencereyi gösterir.
        /// </summary>
        /// <returns>İlgili pencereyi ModalWindow içerisinde gösteren model sayfası (PartialView) döndürür.</returns>
        public ActionResult EditPromotion(int id)
        {
            // The status string as loaded is put in the ViewBag. The POST action compares its
            // oldStatusStr parameter against the new status to decide whether to mail.
            var dataObject = BaseDAO.Get<BELRORA_PromoCardEntity>(id);
            base.ViewBag.oldStatusId = dataObject.StrStatusId;
            return this.NView(dataObject);
        }

        [HttpPost]
        public ActionResult EditPromotion(BELRORA_PromoCardEntity model, string mode = "", string oldStatusStr = "")
        {
            var dtoObject = new BELRORA_PromoCardDto { PromoCard = model };

            // Delete mode removes the record at once. It skips validation and does not open an
            // explicit transaction.
            if (mode == "delete")
            {
                BaseDAO.Delete(model);
                return base.NRedirect(this.Url.Action("Index", "../Quataza/PromoCard2", new { selectedTab = model.PromoCardTypeId - 1 }), dtoObject.Notifications);
            }

            if (dtoObject.Validate())
            {
                var operation = NTransaction.BeginTransaction();
                try
                {
                    // Both the recipient list and the mail body are filled only when the status
                    // changed. Otherwise they stay empty and no mail is sent.
                    var customerList = new List<string>();
                    string mailBody = string.Empty;

                    if (model.StrStatusId != oldStatusStr)
                    {
                        string promoTypeStr = string.Empty;

                        // Maps the type id to its translated label for the mail text. If the id
                        // matches none of these five types, the label stays empty.
                        if (model.PromoCardTypeId == PromoCardTypeEnum.Canvas.ToInt())
                        {
                            promoTypeStr = LangTranslator.CrmLangTranslate(PromoCardTypeEnum.Canvas);
                        }
                        else if (model.PromoCardTypeId == PromoCardTypeEnum.Colouring.ToInt())
                        {
                            promoTypeStr = LangTranslator.CrmLangTranslate(PromoCardTypeEnum.Colouring);
                        }
                        else if (model.PromoCardTypeId == PromoCardTypeEnum.NumberedCard.ToInt())
                        {
                            promoTypeStr = LangTranslator.CrmLangTranslate(PromoCardTypeEnum.NumberedCard);
                        }
                        else if (model.PromoCardTypeId == PromoCardTypeEnum.Plate.ToInt())
                        {
                            promoTypeStr = LangTranslator.CrmLangTranslate(PromoCardTypeEnum.Plate);
                        }
                        else if (model.PromoCardTypeId == PromoCardTypeEnum.Promotion.ToInt())
                        {
                            promoTypeStr = LangTranslator.CrmLangTranslate(PromoCardTypeEnum.Promotion);
                        }

                        // The only recipient is the party that inserted the request, so
                        // InsertUserId must have a value here.
                        customerList.Add(PartyDAO.GetPartyById(model.InsertUserId.Value).EmailForMailBox);
                        // The placeholders are filled in this order: {0} insert date, {1} delivery
                        // name, {2} type label, {3} old status, {4} new status and {5}
                        // explanation. SendMail wraps this text in HTML and adds a link.
                        mailBody = string.Format("{0} tarihinde {1} için yapmış olduğunuz {2} talebinin durumu güncellenmiştir. <br> Eski durum: {3} => Yeni durum: {4} <br> Açıklama: {5} <br> İncelemek için aşağıdaki linkten ilgili talebe ulaşabilirsiniz.", model.InsertDate.ToString(), model.DeliveryName, promoTypeStr, oldStatusStr, model.StrStatusId, model.Explanation);
                    }

                    BaseDAO.Update(model);
                    operation.Commit();

                    // The status is checked again after the commit. This way the mail goes out
                    // only once the update is stored, and a rolled-back update sends nothing.
                    if (model.StrStatusId != oldStatusStr)
                    {
                        SendMail(model, customerList, mailBody);
                    }

                    return base.NRedirect(this.Url.Action("Index", "../Quataza/PromoCard2", new { selectedTab = model.PromoCardTypeId - 1 }), dtoObject.Notifications);
                }
                catch (Exception ex)
                {
                    operation.Rollback();
                    dtoObject.AddError(ex.Message);
                }
                finally
                {
                    if (operation != null)
                    {
                        operation.Dispose();
                    }
                }
            }
            return base.NJson(model, dtoObject.Notifications);
        }

        public ActionResult ListPromotionRequests()
        {
            return this.NView();
        }

        /// <summary>
        /// Each _Get... action returns one grid page for a single type as JSON, and the matching
        /// List... action returns the view. They differ only in the type they pass in.
        /// </summary>
        public ActionResult _GetPromotionRequests(NGridCommand command)
        {
            PromoCardTypeEnum type = PromoCardTypeEnum.Promotion;
            PageOf<BELRORA_PromoCardRequestEntity> result = InnerGetRequests(command, type);
            return base.NJson(result.ToDataOf(false));
        }

        public ActionResult ListCanvasRequests()
        {
            return this.NView();
        }

        public ActionResult _GetCanvasRequests(NGridCommand command)
        {
            PromoCardTypeEnum type = PromoCardTypeEnum.Canvas;
            PageOf<BELRORA_PromoCardRequestEntity> result = InnerGetRequests(command, type);
            return base.NJson(result.ToDataOf(false));
        }

        public ActionResult ListColouringRequests()
        {
            return this.NView();
        }

        public ActionResult _GetColouringRequests(NGridCommand command)
        {
            PromoCardTypeEnum type = PromoCardTypeEnum.Colouring;
            PageOf<BELRORA_PromoCardRequestEntity> result = InnerGetRequests(command, type);
            return base.NJson(result.ToDataOf(false));
        }

        public ActionResult ListNumberedCardRequests()
        {
            return this.NView();
        }

        public ActionResult _GetNumberedCardRequests(NGridCommand command)
        {
            PromoCardTypeEnum type = PromoCardTypeEnum.NumberedCard;
            PageOf<BELRORA_PromoCardRequestEntity> result = InnerGetRequests(command, type);
            return base.NJson(result.ToDataOf(false));
        }

        public ActionResult ListPlateRequests()
        {
            return this.NView();
        }

        public ActionResult _GetPlateRequests(NGridCommand command)
        {
            PromoCardTypeEnum type = PromoCardTypeEnum.Plate;
            PageOf<BELRORA_PromoCardRequestEntity> result = InnerGetRequests(command, type);
            return base.NJson(result.ToDataOf(false));
        }

        /// <summary>
        /// Builds the HQL for one grid page: a type filter, role-based restrictions, then an
        /// ordering clause. It runs the query through CRMCommonDAO.PageOf.
        /// </summary>
        private PageOf<BELRORA_PromoCardRequestEntity> InnerGetRequests(NGridCommand command, PromoCardTypeEnum type)
        {
            List<string> userGroupNames = AccessConfigurator.GetStrPartyGroupList();

            // The command is parsed again from the query string, which replaces the one passed in
            // by model binding. Paging, filters and sort all come from the request URL.
            command = NGridCommand.Parse(Request.QueryString);

            // Members of either of these two groups see every request of the type, with no
            // per-user restriction.
            List<string> partyGroups = new List<string>();
            partyGroups.Add("Satış Destek");
            partyGroups.Add("Müşteri Destek");

            // The type filter must be added before the HQL is generated, so that it ends up in
            // filter.Criteria and filter.Parameters.
            command.AddFilter("PromoCardTypeId", NFilterOperator.Is, type.ToInt());
            var filter = command.GetHqlString<BELRORA_PromoCardRequestEntity>();
            string orderby = "";

            // The grid's ordering clause is cut off so that the extra conditions below can be
            // appended before it. For example, "... where X order by A desc" splits into "...
            // where X" and " order by A desc".
            if (filter.Criteria.Contains("order by"))
            {
                orderby = filter.Criteria.Substring(filter.Criteria.IndexOf(" order by"));
                filter.Criteria = filter.Criteria.Substring(0, filter.Criteria.IndexOf(" order by"));
            }

            // For promotion requests, members of the customer-support group only see requests
            // whose SpecType is a spec marked visible to customer support.
            if (type.ToInt() == PromoCardTypeEnum.Promotion.ToInt() && AccessConfigurator.CanAccess("Müşteri Destek"))
            {
                filter.Criteria += " and SpecType in (select SpecDesc from BELRORA_PromoCardSpecEntity sa where sa.VisibleForCustomerSupport = 1)";
            }

            // Users outside both support groups are limited. Those in the regional-manager group
            // see requests inserted by any party in their own node, and everyone else sees only
            // their own requests.
            if (!AccessConfigurator.CanAccess(partyGroups))
            {
                if (userGroupNames.Contains("Satış Bölge Müdürü"))
                {
                    filter.Criteria += " and InsertUserId in (select Code from PartyEntity p where p.NodeId = " + LogonDetail.Current.NodeId + ")";
                }
                else
                {
                    filter.Criteria += " and InsertUserId = " + LogonDetail.Current.PartyId;
                }
            }

            // With no grid sort the newest requests come first. Otherwise the saved ordering
            // clause is put back at the end of the query.
            if (orderby == "")
            {
                filter.Criteria += " order by RequestDate desc";
            }
            else
            {
                filter.Criteria += orderby;
            }

            PageOf<BELRORA_PromoCardRequestEntity> result = CRMCommonDAO.PageOf<BELRORA_PromoCardRequestEntity>(filter.Criteria, filter.Parameters, command.Page, command.PageSize);

            return result;
        }

        public static SelectList GetPromoSpecTypes(PromoCardTypeEnum type)
        {
            // PageSize int.MaxValue returns every spec of the type in one page.
            NGridCommand<BELRORA_PromoCardSpecEntity> getPromotionSpecs = new NGridCommand<BELRORA_PromoCardSpecEntity> { Page = 1, PageSize = int.MaxValue };    // grid komutu oluştur
            getPromotionSpecs.AddFilter<int>(m => m.TypeId, NFilterOperator.Is, type.ToInt());
            getPromotionSpecs.AddSort<string>(m => m.SpecDesc, NSortDirection.Ascending);
            NCriteriaHqlString filter = getPromotionSpecs.GetHqlString<BELRORA_PromoCardSpecEntity>();
            PageOf<BELRORA_PromoCardSpecEntity> tPromotionSpecs = CRMCommonDAO.PageOf<BELRORA_PromoCardSpecEntity>(filter.Criteria, filter.Parameters, getPromotionSpecs.Page, getPromotionSpecs.PageSize);
            // The list uses SpecId as value and SpecDesc as text, sorted by description. The
            // extension builds a list that can also hold an empty entry.
            return tPromotionSpecs.PageOfResults.ToList().ToNullableSelectList("SpecId", "SpecDesc", null, null, true);
        }

        public static SelectList GetPromotionQuantities(PromoCardTypeEnum type)
        {
            // The upper bound comes from a per-type catalog constant. A type outside these five
            // leaves max at 0.
            int max = 0;
            if (type == PromoCardTypeEnum.Promotion)
            {
                max = Catalog.QuatazaCatalogs.Constants.PromoCardMaximumPromotionQuantity;
            }
            else if (type == PromoCardTypeEnum.NumberedCard)
            {
                max = Catalog.QuatazaCatalogs.Constants.PromoCardMaximumNumberedCardQuantity;
            }
            else if (type == PromoCardTypeEnum.Canvas)
            {
                max = Catalog.QuatazaCatalogs.Constants.PromoCardMaximumCanvasQuantity;
            }
            else if (type == PromoCardTypeEnum.Colouring)
            {
                max = Catalog.QuatazaCatalogs.Constants.PromoCardMaximumColouringQuantity;
            }
            else if (type == PromoCardTypeEnum.Plate)
            {
                max = Catalog.QuatazaCatalogs.Constants.PromoCardMaximumPlateQuantity;
            }

            // Produces the items 1 to max, with text and value the same. For example, max 3 gives
            // "1", "2" and "3", and max 0 gives an empty list, because Enumerable.Range(1, 0)
            // yields nothing.
            SelectList quantities = new SelectList((from p in Enumerable.Range(1, max) select new SelectListItem { Text = p.ToString(), Value = p.ToString() }), "Value", "Text");
            return quantities;
        }

        /// <summary>
        /// Adds model-state errors that depend on the type. A type id that matches no case adds no
        /// error.
        /// </summary>
        public void CheckModel(BELRORA_PromoCardEntity model)
        {
            switch ((PromoCardTypeEnum)model.PromoCardTypeId)
            {
                case (PromoCardTypeEnum.Promotion):
                    // For promotions and numbered cards the spec check runs only when a quantity
                    // is set, so at most one of the two errors is added. A spec id of -1 counts as
                    // not chosen.
                    if (model.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromotionQuantityNotAssigned));
                    }
                    else if (("-1") == model.PromoCardSpecId.ToString())
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoSpecTypeNotAssigned));
                    }
                    break;
                case (PromoCardTypeEnum.NumberedCard):
                    if (model.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromotionQuantityNotAssigned));
                    }
                    else if (("-1") == model.PromoCardSpecId.ToString())
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoSpecTypeNotAssigned));
                    }
                    break;
                case (PromoCardTypeEnum.Canvas):
                    if (model.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromotionQuantityNotAssigned));
                    }

                    // Canvas and plate check size apart from quantity, so both errors can appear
                    // together. Height and width must each be set and greater than zero.
                    if (model.Height.NotAssigned() || model.Height <= 0 || model.Width.NotAssigned() || model.Width <= 0)
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoSizeNotAssigned));
                    }
                    break;
                case (PromoCardTypeEnum.Colouring):
                    if (model.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromotionQuantityNotAssigned));
                    }

                    // Colouring needs a measurement in place of a size, again checked apart from
                    // quantity.
                    if (model.Measurement.NotAssigned())
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoMeasurementNotAssigned));
                    }
                    break;
                case (PromoCardTypeEnum.Plate):
                    if (model.PromoQuantity.NotAssigned())
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromotionQuantityNotAssigned));
                    }

                    if (model.Height.NotAssigned() || model.Height <= 0 || model.Width.NotAssigned() || model.Width <= 0)
                    {
                        ModelState.AddModelError(string.Empty, LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoSizeNotAssigned));
                    }
                    break;
            }
        }

        /// <summary>
        /// Sends an HTML mail from the current account to the given recipients. It does nothing
        /// when the list is null or empty.
        /// </summary>
        public void SendMail(BELRORA_PromoCardEntity promo, List<string> recepientsEmails, string mailBody)
        {
            if (recepientsEmails.Assigned() && recepientsEmails.Count() > 0)
            {
                var mail = new Dorlevel.Framework.Mail.Common.MailInfo();
                mail.IsHtml = true;
                mail.From = LogonDetail.Current.Account.EmailForMailBox;
                mail.ToRecipients = recepientsEmails;
                mail.Subject = "Sözleşme Bilgilendirme";

                string body = string.Empty;
                string url = string.Empty;
                // The link points at the EditPromotion action for this request's id, built on the
                // configured static domain.
                url = NWebConfiguration.StaticDomainName + "/Quataza/PromoCard2/EditPromotion?id=" + promo.PromoCardId;

                // The body is the given text followed by an anchor. Its label is the translated
                // reference text.
                body = "<html><body>" + mailBody + " <br> <br>" + "<a href=" + "\"" + url + "\"" + ">" + LangTranslator.CrmLangTranslate(LangCRM.Reference) + "</a>" + "</body></html>";
                mail.Body = body;
                // SMTP settings come from the current logon's account. A missing port or SSL flag
                // becomes 0 or false through GetValueOrDefault, and the stored password passes
                // through GetAes first.
                using (var smtpClient = WSmtpClient.New(host: WLogonDetail.Current.Account.SmtpHost, port: WLogonDetail.Current.Account.SmtpPort.GetValueOrDefault(), userName: WLogonDetail.Current.Account.SmtpUser, password: WLogonDetail.Current.Account.SmtpPass.GetAes(), enableSsl: WLogonDetail.Current.Account.SmtpSsl.GetValueOrDefault()))
                {
                    // Unassigned entries are filtered out of the recipients before sending. The
                    // client is disposed when the using block ends.
                    smtpClient.Send(mail.From, mail.ToRecipients.Where(m => m.Assigned()).ToArray(), mail.Subject, mail.Body, null);
                }
            }
        }
    }
}
