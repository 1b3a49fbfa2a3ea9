/*
 * Backs an MVC area for wish, suggestion and opinion records: list, create, edit and delete
 * screens, plus a paged JSON feed for the list grid. _GetWso chooses which records a user may see
 * from their party groups, or falls back to the records they inserted themselves. NewWso saves
 * inside a transaction and, only after the commit, notifies the members of the record's unit by
 * HTML mail. SendMail uses CreateDetailAddress to build an absolute link back to EditWso for that
 * record. GetUnits supplies the unit choices for the forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Lib;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Mail.Common;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.Reporting.Engine;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class WishSuggestOpinion2Controller : CRM2Controller
    {
        public ActionResult Index()
        {
            return NView();
        }

        public ActionResult ListWso()
        {
            return NView();
        }

        public ActionResult _GetWso(Dorlevel.Common.Products.Mvc.NGridCommand command)
        {
            // The bound command argument is replaced by one parsed from the query string, so
            // paging always comes from the grid's query parameters.
            command = Dorlevel.Common.Products.Mvc.NGridCommand.Parse(Request.QueryString);
            PageOf<BELRORA_WishSuggestOpinionListEntity> list = null;
            List<string> accessGroup = new List<string>() { "Satış Destek", "Müşteri Destek", "Satış Müdürü", "Pazarlama", "Ürün Yöneticisi" };
            // When AccessConfigurator.CanAccess accepts one of these group names, records are
            // filtered by unit; otherwise the user sees only records they inserted.
            if (AccessConfigurator.CanAccess(accessGroup))
            {
                List<string> partyGroups = AccessConfigurator.GetStrPartyGroupList();
                NCriteria criteria = null;
                var orders = new NOrder("InsertDate", NOrderDir.Desc);

                // Members of the "Ürün Yöneticisi" group see the records of the "Pazarlama" unit
                // rather than those of their own group.
                if (partyGroups.Contains("Ürün Yöneticisi"))
                {
                    PartyEntity party = AccessConfigurator.GetPartyWithPartyName("Pazarlama");
                    criteria = new NCriteria("UnitId", NCrType.Eq, party.PartyId, false);
                }
                else
                {
                    IList<int> groupsList = AccessConfigurator.GetPartyGroupList();
                    // Only the first group id is used. ElementAt(0) throws on an empty list, so
                    // this branch expects the user to belong to at least one group.
                    criteria = new NCriteria("UnitId", NCrType.Eq, groupsList.ElementAt(0), false);
                }

                // The criteria text is appended after "where" and its values travel separately as
                // query parameters. The NOrder is added as text, so results are newest first by
                // InsertDate.
                var hql = "from BELRORA_WishSuggestOpinionListEntity where ";
                var hqlString = criteria.GetHqlString();
                hql += hqlString.Criteria;
                hql += " order by " + orders;
                list = CRMCommonDAO.PageOf<BELRORA_WishSuggestOpinionListEntity>(hql, hqlString.Parameters, command.Page, command.PageSize);
            }
           else
            {
                var hql = "from BELRORA_WishSuggestOpinionListEntity where ";
                var orders = new NOrder("InsertDate", NOrderDir.Desc);
                var criteria = new NCriteria("InsertUserId", NCrType.Eq, LogonDetail.Current.PartyId, false);
                var hqlString = criteria.GetHqlString();
                hql += hqlString.Criteria;
                hql += " order by " + orders;
                list = CRMCommonDAO.PageOf<BELRORA_WishSuggestOpinionListEntity>(hql, hqlString.Parameters, command.Page, command.PageSize);
            }
            return NJson(list.ToDataOf());
        }

        public ActionResult NewWso()
        {
            return NView();
        }

        [HttpPost]
        public ActionResult NewWso(BELRORA_WishSuggestOpinionEntity model)
        {
            BELRORA_WishSuggestOpinionDto newDto = new BELRORA_WishSuggestOpinionDto
                    {
                        Wso = model
                    };
          // An invalid model skips the save and returns the model as JSON, carrying the validation
          // notifications.
          if (newDto.Validate())
          {
                using (NTransaction transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        BaseDAO.Save(model);
                        transaction.Commit();
                        // The mail is sent after the commit, and its exceptions are caught and
                        // ignored, so a mail failure neither rolls back nor hides the saved
                        // record.
                        try
                        {
                            // A null request makes CreateDetailAddress take the host from Url and
                            // never add a referrer port.
                            SendMail(model, null);
                        }
                        catch (Exception)
                        {
                        }

                        return NRedirect(Url.Action("Index", "../Quataza/WishSuggestOpinion2"), newDto.Notifications);
                    }
                    catch (Exception ex)
                    {
                        // Any save or commit error rolls back and returns the model as JSON, with
                        // the exception message as an error.
                        transaction.Rollback();
                        newDto.AddError(ex.Message);
                    }
                }
            }
            return NJson(model, newDto.Notifications);
        }

        public ActionResult EditWso(int id)
        {
            BELRORA_WishSuggestOpinionEntity entity = BaseDAO.Get<BELRORA_WishSuggestOpinionEntity>(id);
            return NView(entity);
        }

        [HttpPost]
        public ActionResult EditWso(BELRORA_WishSuggestOpinionEntity model, string mode = "")
        {
            BELRORA_WishSuggestOpinionDto newDto = new BELRORA_WishSuggestOpinionDto
            {
                Wso = model
            };

            // The delete branch runs before Validate and outside a transaction, so a delete does
            // not depend on the posted fields being valid.
            if (mode == "delete")
            {
                // Access is checked against the stored record loaded by model.Code, not against
                // the posted values; a refusal returns HTTP 403.
                if (!WishSuggestOpinionController.CanAccessWishSuggestOpinion(BaseDAO.Get<BELRORA_WishSuggestOpinionEntity>(model.Code)))
                    return new HttpStatusCodeResult(403);
                BaseDAO.Delete(model);
                return NRedirect(Url.Action("Index", "../Quataza/WishSuggestOpinion2"), newDto.Notifications);

            }

            if (newDto.Validate())
            {
                using (NTransaction transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                       BaseDAO.Update(model);
                        transaction.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/WishSuggestOpinion2"), newDto.Notifications);
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        newDto.AddError(ex.Message);
                    }
                }
            }
            return NJson(model, newDto.Notifications);
        }

        public static SelectList GetUnits()
        {
            IList<PartyEntity> units = null;
            using (NPersister persister = new NPersister())
            {
                // The names are bound as a parameter list, so the result holds only parties with
                // exactly these names, sorted by name.
                string hql = @"from PartyEntity e where e.Name in (:productNames) order by e.Name";
                List<string> productNames = new List<string>() { "Müşteri Destek", "Satış Destek", "Pazarlama" };
                units = persister.CreateQuery(hql).SetParameterList("productNames", productNames.ToArray()).List<PartyEntity>();

            }

            // List<PartyEntity> has already loaded the rows before the persister is disposed. Each
            // option's value is PartyId and its text is Name, and the list allows an empty choice.
            return units.ToList().ToNullableSelectList("PartyId", "Name");
        }

        public void SendMail(BELRORA_WishSuggestOpinionEntity entity, HttpRequest request, bool fromWebServer = false)
        {
            PartyEntity sender = PartyDAO.GetPartyById(LogonDetail.Current.PartyId);

            MailInfo mail = new MailInfo();
            mail.IsHtml = true;
            mail.From = LogonDetail.Current.EmailForMailBox;

            List <string> toRecipients = new List<string>();
            // Recipients are the mailbox addresses of the parties that
            // AccessConfigurator.GetGroupParties returns for the record's UnitId. Blank entries
            // are filtered out at send time.
            toRecipients = AccessConfigurator.GetGroupParties(entity.UnitId).Select(m => m.User.EmailForMailBox).ToList();

            mail.ToRecipients = toRecipients;
            mail.Subject = entity.StrReasonId;

            var body = string.Empty;

            // Builds a relative path: with the setting set to "X" and Code 15, the result is
            // "/X/Quataza/WishSuggestOpinion2/EditWso?id=15". Without the setting, the path starts
            // at "/Quataza".
            var appName = string.Empty;
            var url = NAppSettings.ReadSetting<string>("NetCRMApplicationName", null);
            if (url.Assigned())
            {
                appName = appName + "/" + url;
            }
            appName = appName + "/Quataza/WishSuggestOpinion2/EditWso?id=" + entity.Code;

            // fromWebServer is passed as false here, so the page host always comes from the
            // UrlHelper.
            string detailAddress = CreateDetailAddress(request, appName, Url, false);

            body = "<html><body>" + "Biriminizle ilgili yeni bir " + LangTranslator.CrmLangTranslate(entity.ReasonId).ToLower() + " girilmiştir." + "<br> <br>";
            body = body +  "<a href=\"" + detailAddress + "\">"+ LangTranslator.CrmLangTranslate(LangCRM.GotoRecord) + "</a>" + "</body></html>";
            mail.Body = body;

            // SMTP settings come from the current account. A missing port or SSL flag becomes 0 or
            // false through GetValueOrDefault, and the stored password goes through
            // CRMSecurity.GetAes before use.
            var client = WSmtpClient.New(WLogonDetail.Current.Account.SmtpHost, WLogonDetail.Current.Account.SmtpPort.GetValueOrDefault(), WLogonDetail.Current.Account.SmtpUser, CRMSecurity.GetAes(WLogonDetail.Current.Account.SmtpPass), WLogonDetail.Current.Account.SmtpSsl.GetValueOrDefault());
            using (client)
            {
                client.Send(mail.From, mail.ToRecipients.Where(m => m.Assigned()).ToArray(), mail.Subject, mail.Body, null);
            }
        }

        public static string CreateDetailAddress(HttpRequest request, string editUrl, UrlHelper urlHelper=null, bool fromWebServer = false)
        {
            string urlTemplate = String.Empty;

            Uri pageUri = null;
            // With fromWebServer set, request must be non-null. Otherwise urlHelper must be
            // non-null, because the current request's Url is read through it.
            if (fromWebServer)
            {
                pageUri = request.Url;
            }
            else
            {
                pageUri = urlHelper.RequestContext.HttpContext.Request.Url;
            }

            // Produces "{scheme}://{authority}{editUrl}". The referrer's port is added after the
            // authority only when the page uses its scheme's default port and a request with a
            // referrer was given. For example, a default-port page with a referrer on port 8080
            // gives "{scheme}://{host}:8080{editUrl}".
            urlTemplate = String.Format("{0}://{1}{2}{3}", pageUri.Scheme, pageUri.Authority, pageUri.IsDefaultPort && request != null && request.UrlReferrer != null ? ":" + request.UrlReferrer.Port : "", editUrl);

            return urlTemplate;
        }

    }
}
