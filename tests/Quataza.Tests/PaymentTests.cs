using System;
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

        [Fact]
        public void TheCardChecksStopAPaymentBeforeItReachesTheBank()
        {
            var browser = SignIn();
            var marker = "CHK" + Guid.NewGuid().ToString("N").Substring(0, 12);

            var reply = browser.Post("Quataza/Payment/Pay", "CustomerId=2&Amount=100&BankAgreementId=200&PayableNumberList=" + marker
                + "&CardOwner=&CardNumber=4111ABCD1111&Month=12&Year=30&CVV=");

            Assert.Contains("QUATAZA_CreditCard_CardOwnerIsRequired", reply.Body);
            Assert.Contains("QUATAZA_CreditCard_CardNumberIsNotValid", reply.Body);
            Assert.Contains("QUATAZA_CreditCard_CardNumberIsNotNumeric", reply.Body);
            Assert.Contains("QUATAZA_CreditCard_CVVIsRequired", reply.Body);
            Assert.Contains("action=\"/Quataza/Payment/Pay\"", reply.Body);
            Assert.Empty(Portal.Current.Query("select ID from BELRORA_POSLOG where DORLEVELORDERID = '" + marker + "'"));
        }

        [Fact]
        public void APaymentWithoutAnAmountGetsNoPlan()
        {
            var browser = SignIn();

            var reply = browser.Post("Quataza/Payment2/Payment", "ByPayable=false&CustomerId=2&Amount=");

            Assert.Contains("_Msg__Payment__Payment_amount_cannot_be_less_than_zero", reply.Body);
            Assert.DoesNotContain("BankAgreementId", reply.Body);
        }
    }
}
