/*
 * Runs a card payment in three posted steps: Payment checks the customer and amount and shows a
 * payment plan, PaymentPlan checks the chosen bank agreement and shows the card form, and Pay
 * checks the card, charges through WPaymentBL and shows a receipt built from the POS log. All
 * three validators add their errors to the same MCreditCard, and each later step reruns the checks
 * of the steps before it. Paying for an order starts at PaymentOrder, which takes the amount from
 * the order's recalculated basket. A successful order payment then completes that order through
 * WOrderBL.Complete.
 */
using Dorlevel.CRM.Quataza.BusinessLogic;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using System.Web.Mvc;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Resource;
using System.Text.RegularExpressions;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Setting;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Web;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class Payment2Controller : QuatazaBase2Controller
    {
        // GET: /Payment2/

        public ActionResult Payment(bool byPayable = false)
        {
            return WView(WPaymentBL.NewEmpty(byPayable));
        }

        [HttpPost]
        public ActionResult Payment(MCreditCard model)
        {
            // Customer or amount errors keep the user on _PaymentForm; when valid, the plan for
            // the amount is put in ViewBag and the plan form is shown.
            if (ValidatePayment(model).IsValid)
            {
                ViewBag.PaymentPlan = WPaymentBL.GetPaymentPlan(model.Amount.GetValueOrDefault());
                return WView("_PaymentPlanForm", model);
            }
            return WView("_PaymentForm", model);
        }

        [HttpPost]
        public ActionResult PaymentPlan(MCreditCard model)
        {
            // ValidatePayment's result is not tested here, but it still forces the customer for
            // non-responsible users, loads model.Customer, and leaves any errors on the model that
            // is returned as JSON.
            ValidatePayment(model);
            if (ValidatePaymentPlan(model).IsValid)
            {
                return WView("_CreditCardForm", model);
            }
            return WJson(model);
        }

        [HttpPost]
        public ActionResult Pay(MCreditCard model)
        {
            // For order payments the posted amount is dropped and recomputed from the recalculated
            // basket. If the order is missing or the basket belongs to another order, Amount stays
            // null and ValidatePayment then adds the amount error.
            if (model.ByOrder)
            {
                model.Amount = null;

                MOrder payingOrder = WOrderBL.Get(model.OrderId);
                if (payingOrder.Assigned())
                {
                    WBasket.Activate(payingOrder);
                    WBasket.Calculate();

                    BasketContainer payingBasket = WBasket.Get();
                    if (payingBasket.Assigned() && payingBasket.Header.OrderId == model.OrderId)
                    {
                        model.Amount = payingBasket.Totals.GeneralTotal;
                    }
                }
            }

            ValidatePayment(model);
            ValidatePaymentPlan(model);

            // The two calls above add their errors to the same model that is tested here, so a
            // failure at any step ends in the JSON response below.
            if (ValidateCreditCard(model).IsValid)
            {
                if (WPaymentBL.Pay(model).IsValid)
                {
                    if (model.ByOrder)
                    {
                        var orderModel = WOrderBL.Get(model.OrderId);

                        WBasket.Activate(orderModel);

                        // The basket is re-activated for the order and the order is completed with
                        // the payment's OperationId. Its notifications are appended to the model,
                        // and the receipt is still shown afterward.
                        var orderResult = WOrderBL.Complete(model.OrderId, WBasket.Get(), model.OperationId);

                        model.Notifications.AddRange(orderResult.Notifications);
                    }

                    // Receipt fields start empty and are filled only when a successful POS log
                    // exists for the OperationId. The bank name also needs a bank row for the
                    // log's BankId.
                    Belrora_PaymentSuccessDisplayEntity paymentDisplayModel = new Belrora_PaymentSuccessDisplayEntity()
                    {
                        CariKod = "",
                        CariIsim = "",
                        Banka = "",
                        BankaOperasyonNumarasi = "",
                        SiparisNumarasi = "",
                        IslemTarihi = "",
                        KKNumarasi = "",
                        KKSahibi = "",
                        TaksitSayisi = "",
                        ToplamTutar = "",
                        MersisNo = "0000-0000-0000-0000"
                    };

                    BELRORA_PosLogEntity posLog = WPaymentDAO.GetSuccessfulPosLog(model.OperationId);

                    if (posLog != null)
                    {
                        paymentDisplayModel.CariKod = posLog.CustomerCode;
                        // The customer name comes from model.Customer, loaded by ValidatePayment,
                        // not from the log.
                        paymentDisplayModel.CariIsim = model.Customer.Name;
                        paymentDisplayModel.BankaOperasyonNumarasi = posLog.BankOrderId;
                        paymentDisplayModel.SiparisNumarasi = posLog.DorlevelOrderId;
                        paymentDisplayModel.IslemTarihi = posLog.OperationDate.ToShortDateString();
                        paymentDisplayModel.KKNumarasi = posLog.CreditCard;
                        paymentDisplayModel.KKSahibi = posLog.CardOwner;
                        paymentDisplayModel.TaksitSayisi = posLog.Installment.ToString();
                        // The total is the calculated price's ToString form followed by " TL".
                        paymentDisplayModel.ToplamTutar = posLog.CalculatedPrice.ToString() + " TL";

                        BELRORA_BankEntity posBank = BaseDAO.Get<BELRORA_BankEntity>(posLog.BankId.ToInt());

                        if (posBank != null)
                        {
                            paymentDisplayModel.Banka = posBank.BankName;
                        }
                    }

                    return WView("_PaymentSuccess", paymentDisplayModel);
                }
            }
            return WJson(model);
        }

        public ActionResult PaymentOrder(int orderId)
        {
            // The order's basket is activated and recalculated, and a ByOrder model is filled with
            // the basket's customer and GeneralTotal. Any failure redirects back to the order's
            // Edit page: an unknown order, a basket for another order, or a customer or amount
            // error such as a zero total.
            MOrder order = WOrderBL.Get(orderId);
            if (order.Assigned())
            {
                WBasket.Activate(order);
                WBasket.Calculate();

                BasketContainer basket = WBasket.Get();

                if (basket.Assigned() && basket.Header.OrderId == orderId)
                {
                    MCreditCard model = new MCreditCard();
                    model.OrderId = orderId;
                    model.ByOrder = true;
                    model.CustomerId = basket.Header.CustomerId;
                    model.Amount = basket.Totals.GeneralTotal;

                    if (ValidatePayment(model).IsValid)
                    {
                        ViewBag.PaymentPlan = WPaymentBL.GetPaymentPlan(model.Amount.GetValueOrDefault());
                        return WView("PaymentOrder", model);
                    }
                }
            }
            return Redirect(Url.Action("Edit", "../Quataza/Order2", new { orderId = orderId }));
        }

        public ActionResult PayableOrderList(int customerId)
        {
            return WView(WOrderBL.GetPayableOrderList(customerId));
        }

        public ActionResult PayableInvoiceList(int customerId)
        {
            return WView(WOrderBL.GetPayableInvoiceList(customerId));
        }

        #region Parametre Kontrolleri

        private MCreditCard ValidatePayment(MCreditCard model)
        {
            // Users who are not responsible pay only for their own customer, because their logon
            // CustomerId overwrites whatever was posted.
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }

            if (model.CustomerId.Assigned())
            {
                model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            }
            // An error is added when no customer id is set or when the id finds no lookup entity.
            if (model.CustomerId.NotAssigned() || model.Customer.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization._Msg__Order__Please_select_a_cash_customer));
            }

            // A missing amount and any amount of zero or less, such as 0 or -10, add the same
            // error.
            if (model.Amount.NotAssigned() || model.Amount.GetValueOrDefault() <= 0d)
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization._Msg__Payment__Payment_amount_cannot_be_less_than_zero));
            }

            return model;
        }

        private MCreditCard ValidatePaymentPlan(MCreditCard model)
        {
            if (model.BankAgreementId.Assigned())
            {
                model.BankAgreement = WPaymentDAO.GetBankAgreement(model.BankAgreementId.GetValueOrDefault());
            }
            // A missing agreement id, or an id that matches no bank agreement, makes the plan
            // invalid.
            if (model.BankAgreementId.NotAssigned() || model.BankAgreement.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization._Msg__Payment__Payment_plans_is_invalid));
            }
            return model;
        }

        private MCreditCard ValidateCreditCard(MCreditCard model)
        {
            if (model.CardOwner.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization._Msg__Payment__Credit_card_owner_cannot_be_left_blank));
            }
            if (model.CardNumber.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization._Msg__Payment__Credit_card_number_cannot_be_left_blank));
            }
            // The length and digit checks run independently. "1234 5678" gets both errors, while a
            // 16-character string that contains a letter fails only the digit check.
            if (model.CardNumber.Assigned())
            {
                if (model.CardNumber.Length != 16)
                {
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization._Msg__Payment__Credit_card_number_cannot_be_less_than_sixteen_digits));
                }

                Regex regex = new Regex("^\\d+$");

                if (!regex.IsMatch(model.CardNumber))
                {
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization._Msg__Payment__Only_digits_are_valid_for_credit_card_number));
                }
            }
            if (model.CVV.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization._Msg__Payment__Credit_card_cvv_cannot_be_left_blank));
            }

            return model;
        }

        #endregion
    }
}
