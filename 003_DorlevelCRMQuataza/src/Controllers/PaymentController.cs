/*
 * Runs a card payment in steps: an empty form, then a choice of payment plan, then card details,
 * then the charge. Each POST runs the checks for every step reached so far again on the posted
 * model. Errors pile up on that model through AddError, and its IsValid decides which partial view
 * comes back. For order payments, the order's basket is activated and recalculated so the posted
 * customer and amount can be checked against it. After a successful charge, the order is
 * completed.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Dorlevel.CRM.Quataza.BusinessLogic;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Utils.Extensions;
using System.Text.RegularExpressions;


namespace Dorlevel.CRM.Quataza.Controllers
{
    public class PaymentController : QuatazaBaseController
    {
        //
        // GET: /Payment/

        public ActionResult Payment(bool byPayable = false)
        {
            // byPayable is passed as is to the business layer, which builds the starting model.
            return WView(WPaymentBL.NewEmpty(byPayable));
        }

        [HttpPost]
        public ActionResult Payment(MCreditCard model)
        {
            if (ValidatePayment(model).IsValid)
            {
                // Only reached when the amount is above zero, so GetValueOrDefault never falls
                // back to 0 here.
                ViewBag.PaymentPlan = WPaymentBL.GetPaymentPlan(model.Amount.GetValueOrDefault());
                return WView("_PaymentPlanForm", model);
            }

            return WView("_PaymentForm", model);
        }

        [HttpPost]
        public ActionResult PaymentPlan(MCreditCard model)
        {
            // The result is ignored on purpose: its errors still land on the model, so the IsValid
            // below covers the customer, amount and plan checks together.
            ValidatePayment(model);

            if (ValidatePaymentPlan(model).IsValid)
            {
                return WView("_CreditCardForm", model);
            }

            // ViewBag does not carry over between requests, so the plan options are rebuilt before
            // the plan form is shown again.
            ViewBag.PaymentPlan = WPaymentBL.GetPaymentPlan(model.Amount.GetValueOrDefault());
            return WView("_PaymentPlanForm", model);
        }

        [HttpPost]
        public ActionResult Pay(MCreditCard model)
        {
            // All three checks run only for the errors they add; ValidateCreditCard returns the
            // same model, so its IsValid covers every step.
            ValidatePayment(model);
            ValidatePaymentPlan(model);
            ValidateOrder(model);

            // Because of the short-circuit, Pay is only called once every check has passed, and
            // its own IsValid then decides success.
            if (ValidateCreditCard(model).IsValid && WPaymentBL.Pay(model).IsValid)
            {
                // The basket is activated again from the order before Complete gets it, so it
                // holds this order and not whatever was active before.
                if (model.ByOrder)
                {
                    MOrder order = WOrderBL.Get(model.OrderId);
                    WBasket.Activate(order);
                    // Notifications from completing the order are added to the model so the
                    // success view can show them.
                    model.Notifications.AddRange(WOrderBL.Complete(model.OrderId, WBasket.Get(), model.OperationId).Notifications);
                }

                return WView("_PaymentSuccess", model);
            }

            return WView("_CreditCardForm", model);
        }

        public ActionResult PaymentOrder(int orderId)
        {
            MOrder order = WOrderBL.Get(orderId);

            if (order.Assigned())
            {
                WBasket.Activate(order);
                WBasket.Calculate();
                BasketContainer basket = WBasket.Get();

                // The activated basket must really belong to this order before its totals are
                // used.
                if (basket.Assigned() && basket.Header.OrderId == orderId)
                {
                    MCreditCard model = new MCreditCard();

                    model.OrderId = orderId;
                    model.ByOrder = true;
                    model.CustomerId = basket.Header.CustomerId;
                    // The amount comes from the basket total, not from user input.
                    model.Amount = basket.Totals.GeneralTotal;

                    if (ValidatePayment(model).IsValid)
            {
                        ViewBag.PaymentPlan = WPaymentBL.GetPaymentPlan(model.Amount.GetValueOrDefault());
                        return WView("PaymentOrder", model);
                    }
                }
            }

            // Any failure, such as an unknown order, a basket mismatch or an invalid amount, sends
            // the user back to the order's edit page.
            return Redirect(Url.Action("Edit", "../Quataza/Order", new { orderId = orderId }));
        }

        public ActionResult PayableOrderList(int customerId)
        {
            return WView(WOrderBL.GetPayableOrderList(customerId));
        }

        public ActionResult PayableInvoiceList(int customerId)
        {
            return WView(WOrderBL.GetPayableInvoiceList(customerId));
        }

        private MCreditCard ValidatePayment(MCreditCard model)
        {
            // Users who are not responsible can only pay for their own customer, so any posted
            // CustomerId is overwritten.
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }

            if (model.CustomerId.Assigned())
            {
                model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            }

            // An id that is set but finds no customer gives the same error as a missing id.
            if (model.CustomerId.NotAssigned() || model.Customer.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_CreditCard_CustomerIsRequired));
            }

            // Both a missing amount and a zero or negative one, such as -5, are rejected.
            if (model.Amount.NotAssigned() || model.Amount.GetValueOrDefault() <= 0)
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_CreditCard_AmountIsRequired));
            }

            return model;
        }

        private MCreditCard ValidatePaymentPlan(MCreditCard model)
        {
            if (model.BankAgreementId.Assigned())
            {
                model.BankAgreement = WPaymentDAO.GetBankAgreement(model.BankAgreementId.GetValueOrDefault());
            }

            // Both the posted id and a loaded agreement are required.
            if (model.BankAgreementId.NotAssigned() || model.BankAgreement.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_PaymentPlanOptions_PaymentPlanIsRequired));
            }

            return model;
        }

        private MCreditCard ValidateOrder(MCreditCard model)
        {
            if (model.ByOrder)
            {
                MOrder order = WOrderBL.Get(model.OrderId);
                BasketContainer basket = null;

                if (order.Assigned())
                {
                    WBasket.Activate(order);
                    WBasket.Calculate();
                    basket = WBasket.Get();
                }

                // A null basket stops the check before Header is read; an order or customer
                // mismatch is reported with the customer-required message.
                if (basket.NotAssigned() || basket.Header.OrderId != model.OrderId || basket.Header.CustomerId != model.CustomerId)
                {
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_CreditCard_CustomerIsRequired));
                }
                else if (model.Amount != basket.Totals.GeneralTotal)
                {
                    // The amount must match the basket total exactly; for example, a posted 99.90
                    // against a total of 100.00 fails.
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_CreditCard_AmountIsRequired));
                }
            }

            return model;
        }

        private MCreditCard ValidateCreditCard(MCreditCard model)
        {
            if (model.CardOwner.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_CreditCard_CardOwnerIsRequired));
            }

            if (model.CardNumber.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_CreditCard_CardNumberIsRequired));
            }

            if (model.CardNumber.Assigned())
            {
                // The length and digit checks run separately, so "12ab" gets both errors, while
                // "1234" only gets the length error.
                if (model.CardNumber.Length != 16)
                {
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_CreditCard_CardNumberIsNotValid));
                }

                Regex regex = new Regex("^\\d+$");
                if (!regex.IsMatch(model.CardNumber))
                {
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_CreditCard_CardNumberIsNotNumeric));
                }
            }

            // The CVV is only checked for presence, not for its length or format.
            if (model.CVV.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.QUATAZA_CreditCard_CVVIsRequired));
            }

            return model;
        }

    }
}
