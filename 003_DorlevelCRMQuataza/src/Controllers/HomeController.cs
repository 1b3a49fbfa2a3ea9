/*
 * Serves the contact pop-up forms and the product lookup used by the CRM screens. The two contact
 * POST actions check the phone number and, for new contacts, the name, save through BaseDAO, and
 * answer with script that closes the dialog; otherwise they show the form again with errors.
 * GetJSONProduct passes its query values to GetProduct, which loads the product and, when a
 * customer is given, prices it from the WConditionBL conditions. GetCurrencyByCode resolves the
 * price's currency and falls back to the logged-in user's currency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.BusinessLogic;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class HomeController : CRMController
    {
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult AddContact()
        {
            return View();
        }
        [HttpPost]
        public ActionResult AddContact(ContactEntity contact)
        {
            bool isPhNum = Dorlevel.CRM.Common.Controllers.HomeController.ControlPhoneNumber(contact.Phone);

            // Errors use the empty key, so they belong to the whole model rather than to one
            // field, and any earlier binding errors also make ModelState invalid.
            if (!isPhNum)
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.InvalidPhoneNumber, null));

            // Only null or "" fails here; a name made only of spaces passes.
            if ((contact.Name == null) || (contact.Name == ""))
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.NameRequired, null));

            if (ModelState.IsValid)
            {
                BaseDAO.Save(contact);
                // The client runs this script instead of rendering a page, so success closes the
                // dialog.
                return JavaScript("Dorlevel.Window.close();");
            }
            else
                return View(contact);
        }
        public ActionResult EditContact(int contactId)
        {
            ContactEntity user = BaseDAO.Get<ContactEntity>(contactId);

            return View(user);
        }
        [HttpPost]
        public ActionResult EditContact(ContactEntity contact)
        {
            bool isPhNum = Dorlevel.CRM.Common.Controllers.HomeController.ControlPhoneNumber(contact.Phone);

            if (!isPhNum)
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.InvalidPhoneNumber, null));

            // Unlike AddContact, no name check is made before updating.
            if (ModelState.IsValid)
            {
                try
                {
                    BaseDAO.Update(contact);

                    // Besides closing the dialog, the script calls LoadContactPart on the page so
                    // the contact list shows the change.
                    return JavaScript("Dorlevel.Window.close();LoadContactPart();");
                }
                catch (Exception ex)
                {
                    // A failed update shows the exception text on the re-rendered form instead of
                    // an error page.
                    ModelState.AddModelError("", ex.Message);
                }
            }

            return View(contact);
        }

        public ActionResult GetJSONProduct(int productId, int? customerId, int? isEtics)
        {
            // A missing flag counts as 0, so false; any nonzero value gives true.
            bool isEticsType = Convert.ToBoolean(isEtics ?? 0);

            BELRORA_ProductCompositeEntity belroRaProduct = GetProduct(productId, customerId, isEticsType);

            // A product that was not found leaves Product unassigned, so the client gets an empty
            // string instead of an object.
            if (belroRaProduct.Product.Assigned())
                return new JsonResult { Data = new gk<BELRORA_ProductCompositeEntity>(belroRaProduct), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            else
                return new JsonResult { Data = "", JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
        public BELRORA_ProductCompositeEntity GetProduct(int productId, int? customerId, bool? isEtics)
        {
            BELRORA_ProductCompositeEntity belroRaProductComposite = new BELRORA_ProductCompositeEntity();

            ProductSimpleEntity product = BaseDAO.Get<ProductSimpleEntity>(productId);
            // An empty composite is returned, which GetJSONProduct answers with "".
            if (product == null)
                return belroRaProductComposite;
            BELRORA_ProductExtEntity productExt = BaseDAO.Get<BELRORA_ProductExtEntity>(productId);

            // A null or non-positive customer id takes the else branch with a zero price.
            if (customerId.Assigned() && (customerId ?? 0) > 0)
            {
                CustomerLookupEntity customerLookup = BaseDAO.Get<CustomerLookupEntity>(customerId);

                // All five conditions are looked up with the same customer, product, flag and
                // customer-delivery arguments.
                WCondition price = WConditionBL.GetZP61(customerLookup.ExternalRef, product.ExternalRef, customerLookup.ExternalRef, isEtics ?? false, Entity.Enumeration.DeliveryCondition.CustomerDelivery,null);
                WCondition discount32 = WConditionBL.GetZD61(customerLookup.ExternalRef, product.ExternalRef, customerLookup.ExternalRef, isEtics ?? false, Entity.Enumeration.DeliveryCondition.CustomerDelivery, null);
                WCondition discount34 = WConditionBL.GetZD63(customerLookup.ExternalRef, product.ExternalRef, customerLookup.ExternalRef, isEtics ?? false, Entity.Enumeration.DeliveryCondition.CustomerDelivery, null);
                WCondition discount36 = WConditionBL.GetZD65(customerLookup.ExternalRef, product.ExternalRef, customerLookup.ExternalRef, isEtics ?? false, Entity.Enumeration.DeliveryCondition.CustomerDelivery, null);
                WCondition discount38 = WConditionBL.GetZD67(customerLookup.ExternalRef, product.ExternalRef, customerLookup.ExternalRef, isEtics ?? false, Entity.Enumeration.DeliveryCondition.CustomerDelivery, null);

                // The price is per measurement unit: TUTAR 250 with OLCU_MIKTARI 10 gives
                // ListPrice 25; a missing TUTAR gives 0 and a missing OLCU_MIKTARI divides by 1.
                double tutar = (price.TUTAR ?? 0);
                double olcuMiktar = (price.OLCU_MIKTARI ?? 1);
                product.ListPrice = tutar / olcuMiktar;

                // A missing or unmatched currency code falls back to the logged-in user's
                // currency.
                var currency = GetCurrencyByCode(price.PARA_BIRIMI) ?? LogonDetail.Current.Currency;
                product.CurrencyId = currency.Code;
                product.Currency = currency;
                belroRaProductComposite.StandardDiscount = discount32.TUTAR;
                belroRaProductComposite.ExtraDiscount = discount34.TUTAR;
                belroRaProductComposite.PremiumDiscount = discount36.TUTAR;

                // A missing amount becomes 0 days; Convert.ToInt32 rounds to the nearest whole
                // number, halves to even, so 30.5 gives 30.
                belroRaProductComposite.DueDays = Convert.ToInt32(discount38.TUTAR.GetValueOrDefault(0));
            }
            else
            {
                product.ListPrice = 0;
                product.CurrencyId = LogonDetail.Current.Currency.Code;
                product.Currency = LogonDetail.Current.Currency;
                // Only the standard discount is set; the other discounts and DueDays keep the
                // values the new composite started with.
                belroRaProductComposite.StandardDiscount = 0;
            }
            belroRaProductComposite.Product = product;
            belroRaProductComposite.ProductExt = productExt;
            return belroRaProductComposite;
        }
        private CurrencyEntity GetCurrencyByCode(string currencyCode)
        {
            if (currencyCode.Assigned())
            {
                try
                {
                    // The code is matched against the currency's Name, not its Code.
                    string hql = "from CurrencyEntity where Name=:currencyCode";
                    var parameters = new Dictionary<string, object> { { "currencyCode", currencyCode } };
                    // Asks for page 1 with a page size of 1, so at most one row comes back.
                    var currencyEntity = CRMCommonDAO.PageOf<CurrencyEntity>(hql, parameters, 1, 1).PageOfResults;
                    if (currencyEntity.Count > 0)
                        return currencyEntity.First();
                }
                catch
                {

                }
            }
            // Reached on an empty code, no match, or a query that threw, since the catch discards
            // the exception.
            return null;
        }
    }
}
