/*
 * Pays orders by card as the dealer user through the payment pages and checks what reaches
 * BELRORA_POSLOG, the order status and the mails. SavedOrder builds and saves an order of 40 bags
 * through the Order2 and Basket2 pages. The first test then steps from a too-small amount, through
 * a declined payment, to an approved one. It switches approval on through Portal.Current only
 * around that last request. The other tests check the pages' answers to an order with nothing to
 * pay, an invalid card form and a missing amount.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Card payments of the dealer of example-data.sql (customer 2, code 100001) through Akbank's plan in one
    /// installment (agreement 200), whose cc5 stand-in declines unless the test approves.
    /// </summary>
    public class PaymentTests
    {
        private static Portal.Browser SignIn()
        {
            var browser = new Portal.Browser();
            browser.Post("Quataza/Account/LogOn", "UserName=bayi&Password=Quataza1&RememberMe=false");
            return browser;
        }

        private const string OrderForm = "Order.OrderId=0&Order.CustomerId=2&Order.DeliveryCustomerId=2"
            + "&OrderExt.DeliveryCondition=CustomerDelivery&OrderExt.IsEtic=No&OrderExt.IsReserve=No&OrderExt.IsContinueWork=No"
            + "&OrderExt.IsCompleteDelivery=No&UseAdditionalAddress=false";

        /// <summary>
        /// A saved order of 40 bags of product 101 (150 TL a bag for the dealer), made through the order pages;
        /// answers its id.
        /// </summary>
        private static int SavedOrder(Portal.Browser browser)
        {
            var form = browser.Post("Quataza/Order2/Form", OrderForm);
            // The new order's id is taken from the Edit link in the form's reply.
            var orderId = int.Parse(Regex.Match(form.Body, "Edit\\?orderId=(\\d+)").Groups[1].Value);
            browser.Get("Quataza/Order2/Edit?orderId=" + orderId);
            browser.Post("Quataza/Basket2/AddItem", "ProductId=101&Quantity=40");
            browser.Post("Quataza/Order2/Save?orderId=" + orderId, "");
            return orderId;
        }

        private static string Status(int orderId)
        {
            // Answers the first cell of the first row, which Rows gives as a string.
            return Portal.Current.Rows("select STATUS from BELRORA_ORDEREXT where ORDERID = :p0", orderId)[0][0];
        }

        [Fact]
        public void ADeclinedPaymentLeavesTheOrderOpenAndAnApprovedOneCompletesIt()
        {
            var browser = SignIn();
            var orderId = SavedOrder(browser);
            // A unique card owner name lets the queries find this test's log rows and no others.
            var owner = "Kart " + Guid.NewGuid().ToString("N").Substring(0, 12);

            var pay = browser.Post("Quataza/Order/Pay?orderId=" + orderId, "");
            Assert.Equal("/Quataza/Payment/PaymentOrder?orderId=" + orderId, pay.Location);
            var plan = browser.Get("Quataza/Payment/PaymentOrder?orderId=" + orderId);
            // The amount due is read from the hidden Amount field of the plan page and posted back
            // unchanged, so the later payments pay exactly that amount.
            var amount = Regex.Match(plan.Body, "name=\"Amount\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            Assert.Contains("value=\"200\"", plan.Body);
            var card = "&CardOwner=" + Uri.EscapeDataString(owner) + "&CardNumber=4111111111111111&Month=12&Year=30&CVV=123";
            var order = "CustomerId=2&ByOrder=True&OrderId=" + orderId + "&BankAgreementId=200";

            // An amount of 1 is refused with AmountIsRequired before anything is logged for this
            // card owner.
            var less = browser.Post("Quataza/Payment/Pay", order + "&Amount=1" + card);
            Assert.Contains("QUATAZA_CreditCard_AmountIsRequired", less.Body);
            Assert.Empty(Portal.Current.Rows("select ID from BELRORA_POSLOG where CARDOWNER = :p0", owner));

            var declined = browser.Post("Quataza/Payment/Pay", order + "&Amount=" + Uri.EscapeDataString(amount) + card);
            Assert.Contains("PaymentFailed", declined.Body);
            Assert.Contains("Declined at", declined.Body);
            var log = Portal.Current.Rows("select PACKET, ISPAID, CUSTOMERCODE, CREDITCARD, BANKRESPONSE, BANKORDERID from BELRORA_POSLOG where CARDOWNER = :p0 order by ID", owner);
            Assert.Equal(2, log.Length);
            // A declined attempt writes a SEND row and a GET row, both unpaid. The card number is
            // stored masked, and the GET row keeps the bank's XML answer and the bank order id
            // used for the detail page.
            Assert.Equal(new[] { "SEND", "False", "100001", "4111 *** 1111" }, log[0].Take(4));
            Assert.Equal(new[] { "GET", "False" }, log[1].Take(2));
            Assert.Contains("<IsSuccessful>false</IsSuccessful>", log[1][4]);
            // The payment monitoring lists it, with its detail.
            Assert.Contains(owner, browser.Post("Quataza/Report2/PaymentMonitoring", "Bank.Code=0").Body);
            Assert.Contains(owner, browser.Get("Quataza/Report2/PaymentMonitoringDetail?id=" + log[1][5]).Body);
            // Saved (3) until paid, then Completed (1).
            Assert.Equal("3", Status(orderId));

            int mails = MailServer.Mails.Count;
            // Approval is switched on only for the next request and switched off again in finally,
            // so a failing assert still leaves later payments declined.
            Portal.Current.ApproveCardPayments(true);
            try
            {
                var approved = browser.Post("Quataza/Payment/Pay", order + "&Amount=" + Uri.EscapeDataString(amount) + card);
                Assert.Contains("Ödeme yapıldı", approved.Body);
            }
            finally
            {
                Portal.Current.ApproveCardPayments(false);
            }
            // Exactly one GET row is marked paid, and it holds the order number rather than the
            // order id.
            var paid = Portal.Current.Rows("select DORLEVELORDERID from BELRORA_POSLOG where CARDOWNER = :p0 and PACKET = 'GET' and ISPAID", owner);
            Assert.Single(paid);
            Assert.Equal(Portal.Current.Rows("select ORDERNUM from CUSTOMERORDER where ORDERID = :p0", orderId)[0][0], paid[0][0]);
            Assert.Equal("1", Status(orderId));
            string mail;
            lock (MailServer.Mails)
            {
                // Picks only the mail to the payments address among those sent since the count was
                // taken.
                mail = MailServer.Mails.Skip(mails).Single(m => m.Contains("To: payments@company.example"));
            }
            // The body starts after the first blank line and is base64 text split over several
            // lines. The line breaks are removed before it is decoded as UTF-8.
            var body = Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\n\n") + 2).Replace("\n", "")));
            Assert.Contains(owner, body);
            Assert.Contains("4111 *** 1111", body);
        }

        [Fact]
        public void AnOrderWithNothingToPayLeadsBackToItsPage()
        {
            var browser = SignIn();
            var form = browser.Post("Quataza/Order2/Form", OrderForm);
            var orderId = int.Parse(Regex.Match(form.Body, "Edit\\?orderId=(\\d+)").Groups[1].Value);

            // The order has no lines, so the plan page redirects back to the order's edit page.
            var reply = browser.Get("Quataza/Payment/PaymentOrder?orderId=" + orderId);

            Assert.Equal(302, reply.Status);
            Assert.Equal("/Quataza/Order/Edit?orderId=" + orderId, reply.Location);
            // Location starts with '/', which is dropped so the path is relative like the other
            // requests.
            Assert.Equal(200, browser.Get(reply.Location.Substring(1)).Status);
        }

        [Fact]
        public void TheCardChecksStopAPaymentBeforeItReachesTheBank()
        {
            var browser = SignIn();
            // The marker goes in PayableNumberList so that any log row written for this request
            // could be found by it.
            var marker = "CHK" + Guid.NewGuid().ToString("N").Substring(0, 12);

            var reply = browser.Post("Quataza/Payment/Pay", "CustomerId=2&Amount=100&BankAgreementId=200&PayableNumberList=" + marker
                + "&CardOwner=&CardNumber=4111ABCD1111&Month=12&Year=30&CVV=");

            // An empty owner, an empty CVV and a card number with letters each add their own
            // message, and the form is shown again.
            Assert.Contains("QUATAZA_CreditCard_CardOwnerIsRequired", reply.Body);
            Assert.Contains("QUATAZA_CreditCard_CardNumberIsNotValid", reply.Body);
            Assert.Contains("QUATAZA_CreditCard_CardNumberIsNotNumeric", reply.Body);
            Assert.Contains("QUATAZA_CreditCard_CVVIsRequired", reply.Body);
            Assert.Contains("action=\"/Quataza/Payment/Pay\"", reply.Body);
            Assert.Empty(Portal.Current.Rows("select ID from BELRORA_POSLOG where DORLEVELORDERID = :p0", marker));
        }

        [Fact]
        public void APaymentWithoutAnAmountGetsNoPlan()
        {
            var browser = SignIn();

            // An empty Amount gets the amount message and no choice of bank agreement.
            var reply = browser.Post("Quataza/Payment2/Payment", "ByPayable=false&CustomerId=2&Amount=");

            Assert.Contains("_Msg__Payment__Payment_amount_cannot_be_less_than_zero", reply.Body);
            Assert.DoesNotContain("BankAgreementId", reply.Body);
        }
    }
}
