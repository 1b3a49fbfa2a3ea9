/*
 * Drives ordering as the dealer user through HTTP requests and checks the stored rows by SQL.
 * NewOrder creates an order header and parses its id from the redirect, the basket pages build the
 * lines, and Save, Complete and RenewOrder move the order on. The basket checks run directly in
 * the portal's application through Portal.Current.Run with a Check. Each Check builds a one-line
 * grout basket and calls WOrderBL.Validate or Complete. Mails sent on completion are read from
 * MailServer.
 */
using System;
using System.Linq;
using Dorlevel.CRM.Quataza.BusinessLogic;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Ordering through the v1 pages as the dealer of example-data.sql (customer 100001), whose conditions
    /// price the adhesive (1110101, lot 40) at 150 TL a bag and the grout (1120201, lot 12) at 240 TL for ten,
    /// with 10 % (ZD61), 5 % on the grout (ZD63) and 2 % (ZD65) off, and freight from 500 kg; and the checks of
    /// the basket that stop an order.
    /// </summary>
    public class OrderTests
    {
        private static Portal.Browser SignIn(string userName)
        {
            var browser = new Portal.Browser();
            browser.Post("Quataza/Account/LogOn", "UserName=" + userName + "&Password=Quataza1&RememberMe=false");
            return browser;
        }

        /// <summary>
        /// A valid header is answered with 302. The id is the text after the only '=' in Location,
        /// so a Location ending in orderId=57 gives 57.
        /// </summary>
        private static int NewOrder(Portal.Browser browser)
        {
            var reply = browser.Post("Quataza/Order/Form", "Order.OrderId=0&Order.CustomerId=2&Order.DeliveryCustomerId=100"
                + "&OrderExt.DeliveryCondition=CustomerDelivery&OrderExt.IsEtic=No&OrderExt.IsReserve=No"
                + "&OrderExt.IsContinueWork=No&OrderExt.IsCompleteDelivery=No&UseAdditionalAddress=false");
            Assert.Equal(302, reply.Status);
            return int.Parse(reply.Location.Split('=')[1]);
        }

        /// <summary>
        /// Answers the first cell of the query's single row; Single throws when there are no rows
        /// or several.
        /// </summary>
        private static object Value(string sql)
        {
            return Portal.Current.Rows(sql).Single()[0];
        }

        [Fact]
        public void AnOrderIsPricedFromTheConditionsRoundedToLotsSavedCompletedAndRenewed()
        {
            // Mails arrive on a shared list, so only those added after this count are searched
            // below.
            int mails = MailServer.Mails.Count;
            var browser = SignIn("bayi");
            var orderId = NewOrder(browser);
            Assert.Equal(200, browser.Get("Quataza/Order/Edit?orderId=" + orderId).Status);

            // The product search compares without case, as SQL Server's Turkish collation does (I is ı).
            Assert.Contains("\"ExternalRef\":\"1120201\"", browser.Get("Quataza/Product2/GetFilteredProducts?_keyword=derz&page=1&size=20").Body);
            Assert.Contains("\"ExternalRef\":\"1110101\"", browser.Get("Quataza/Product2/GetFilteredProducts?page=1&size=20&_keyword=" + Uri.EscapeDataString("YAPIŞTIRICI")).Body);
            browser.Post("Quataza/Basket/AddItem", "ProductId=101&Quantity=1");
            browser.Post("Quataza/Basket/AddItem", "ProductId=102&Quantity=1");
            browser.Post("Quataza/Basket/AddItem", "ProductId=103&Quantity=1");
            // Quantities 30 and 5 are not whole lots; by the time the order is completed they are
            // rounded up, 30 to the lot of 40 and 5 to the lot of 12.
            browser.Post("Quataza/Basket/Update", "ProductId=101&Sequence=1&Quantity=30&Discount2=15&DueDay=60&IsFixedTerm=No&IsColor=No");
            browser.Post("Quataza/Basket/Update", "ProductId=102&Sequence=2&Quantity=5&Discount2=5&DueDay=60&IsFixedTerm=No&IsColor=No");
            browser.Post("Quataza/Basket/RemoveItem", "ProductId=103&Sequence=3");

            Assert.Equal("/Quataza/Order", browser.Post("Quataza/Order/Save?orderId=" + orderId, "").Location);
            // Status 3 is the saved state before completion.
            Assert.Equal(3, Convert.ToInt32(Value("select STATUS from BELRORA_ORDEREXT where ORDERID = " + orderId)));

            Assert.Equal("/Quataza/Order", browser.Post("Quataza/Order/Complete?orderId=" + orderId, "").Location);
            var lines = Portal.Current.Rows("select p.PRODUCTID, p.QUANTITY, p.UNITPRICE, p.NETPRICE, x.DISCOUNT1, x.DISCOUNT2, x.ZD64, x.DISCOUNT3"
                + " from ORDERPRODUCT p join BELRORA_ORDERPRODUCTEXT x on x.ORDERPRODUCTID = p.ORDERPRODUCTID"
                + " where p.ORDERID = " + orderId + " order by p.PRODUCTID");
            // Net price applies the three discounts one after another: 150 × 0.90 × 0.85 × 0.98 =
            // 112.455 for product 101. The grout's 240 for ten gives 24 a unit, and 24 × 0.90 ×
            // 0.95 × 0.98 = 20.1096.
            Assert.Equal(new[] { "101 40 150 112.455 10 15 15 2", "102 12 24 20.1096 10 5 0 2" },
                lines.Select(l => string.Join(" ", l.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)))).ToArray());
            var totals = Portal.Current.Rows("select e.STATUS, o.ORDERNUM, e.GROSSTOTAL, e.SHIPPINGTOTAL, e.GENERALTOTAL from BELRORA_ORDEREXT e"
                + " join CUSTOMERORDER o on o.ORDERID = e.ORDERID where e.ORDERID = " + orderId).Single();
            Assert.Equal(1, Convert.ToInt32(totals[0]));
            // Completion sets status 1 and gives an order number that begins with the dealer code
            // 100001 followed by W.
            Assert.StartsWith("100001W", (string)totals[1]);
            // The order mail goes to the addresses of the dealer's region (sales office R01); its subject is Q-encoded.
            lock (MailServer.Mails)
                Assert.Contains("Yeni Sipariş | SAS No: " + totals[1] + " - Bölge: R01", MailServer.Mails.Skip(mails).Select(m => Uri.UnescapeDataString(
                    System.Text.RegularExpressions.Regex.Match(m, @"Subject: =\?utf-8\?Q\?(.*)\?=", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups[1].Value.Replace('_', ' ').Replace('=', '%'))));
            // Gross is the undiscounted lots: 40 × 150 + 12 × 24 = 6288.
            Assert.Equal(6288, Convert.ToDouble(totals[2], System.Globalization.CultureInfo.InvariantCulture), 6);
            Assert.Equal(10.6, Convert.ToDouble(totals[3], System.Globalization.CultureInfo.InvariantCulture), 6);
            // The general total is the net lines plus shipping, times 1.18: (40 × 112.455 + 12 ×
            // 20.1096 + 10.6) × 1.18 = 4750.1152 × 1.18 = 5605.135936.
            Assert.Equal(5605.135936, Convert.ToDouble(totals[4], System.Globalization.CultureInfo.InvariantCulture), 6);

            // RenewOrder puts the completed order's two products back into the basket, as the next
            // asserts check.
            var renewed = browser.Post("Quataza/Order/RenewOrder", "orderId=" + orderId).Body;
            Assert.Contains("\"success\":true", renewed);
            var items = browser.Get("Quataza/Basket/GetItems?page=1&size=20").Body;
            Assert.Contains("\"ProductCode\":\"1110101\"", items);
            Assert.Contains("\"ProductCode\":\"1120201\"", items);
            // The count may be named total or Total in the JSON; the Replace lets either spelling
            // match.
            Assert.Contains("\"Total\":2", items.Replace("\"total\":2", "\"Total\":2"));
        }

        [Fact]
        public void AnEmptyBasketInTheSessionDoesNotStopOpeningAnOrder()
        {
            var browser = SignIn("bayi");
            var orderId = NewOrder(browser);
            // Signing in again starts a session whose basket is empty, and the order pages must
            // still answer 200.
            browser = SignIn("bayi");
            Assert.Equal(200, browser.Get("Quataza/Order/Totals?orderID=0").Status);
            Assert.Equal(200, browser.Get("Quataza/Order/Edit?orderId=" + orderId).Status);
        }

        [Fact]
        public void AHeaderWithoutADeliveryCustomerIsRefused()
        {
            var browser = SignIn("bayi");
            var reply = browser.Post("Quataza/Order/Form", "Order.OrderId=0&Order.CustomerId=2&OrderExt.DeliveryCondition=CustomerDelivery"
                + "&OrderExt.IsEtic=No&OrderExt.IsReserve=No&OrderExt.IsContinueWork=No&OrderExt.IsCompleteDelivery=No&UseAdditionalAddress=false");
            // Without DeliveryCustomerId the form is shown again with the ORDERDELIVERYCUSTOMER
            // message, answering 200 rather than the 302 of a saved header.
            Assert.Equal(200, reply.Status);
            Assert.Contains("ORDERDELIVERYCUSTOMER", reply.Body);
        }

        [Fact]
        public void TheBasketChecksQuantitiesLotsAndColourDetails()
        {
            // Quantity -5 fails both checks, and 25 is no multiple of lot 10. Quantity 20 passes,
            // but with ContinuedColour set it gets ERR_PARTYNO.
            Assert.Equal(new[] { "NEGATIVEQUANTITY", "LOTSIZE" }, (string[])Portal.Current.Run("bayi", new Check { Quantity = -5, LotSize = 10 }.Validate));
            Assert.Equal(new[] { "LOTSIZE" }, (string[])Portal.Current.Run("bayi", new Check { Quantity = 25, LotSize = 10 }.Validate));
            Assert.Equal(new[] { "ERR_PARTYNO" }, (string[])Portal.Current.Run("bayi", new Check { Quantity = 20, LotSize = 10, ContinuedColour = true }.Validate));
            Assert.Empty((string[])Portal.Current.Run("bayi", new Check { Quantity = 20, LotSize = 10 }.Validate));
        }

        [Fact]
        public void AnOrderWithAnInvalidBasketIsNotCompleted()
        {
            var orderId = NewOrder(SignIn("bayi"));
            // Complete runs the same checks: quantity 0 is reported as NEGATIVEQUANTITY, and the
            // order keeps status 0 with no ORDERPRODUCT rows.
            var messages = (string[])Portal.Current.Run("bayi", new Check { OrderId = orderId, Quantity = 0, LotSize = 12 }.Complete);
            Assert.Equal(new[] { "NEGATIVEQUANTITY" }, messages);
            Assert.Equal(0, Convert.ToInt32(Value("select STATUS from BELRORA_ORDEREXT where ORDERID = " + orderId)));
            Assert.Equal(0L, Convert.ToInt64(Value("select count(*) from ORDERPRODUCT where ORDERID = " + orderId)));
        }

        /// <summary>
        /// A basket of one grout line, checked or completed in the portal's application.
        /// </summary>
        [Serializable]
        private class Check
        {
            public int OrderId;
            public double Quantity;
            public double LotSize;
            public bool ContinuedColour;

            /// <summary>
            /// Builds the one-line basket for product 102; ContinuedColour sets both the header's
            /// IsContinueWork and the line's IsColor.
            /// </summary>
            private BasketContainer Basket()
            {
                var basket = new BasketContainer();
                basket.Header.IsContinueWork = ContinuedColour;
                basket.Products.Add(new ProductInfo
                {
                    ProductId = 102, Sequence = 1, ProductCode = "1120201", Quantity = Quantity, LotSize = LotSize,
                    IsColor = ContinuedColour ? YesNo.Yes : YesNo.No
                });
                return basket;
            }

            public object Validate()
            {
                // Answers only the notification messages, typed as object and cast back to
                // string[] by the callers.
                return WOrderBL.Validate(Basket()).Notifications.Select(n => n.Message).ToArray();
            }

            public object Complete()
            {
                return WOrderBL.Complete(OrderId, Basket()).Notifications.Select(n => n.Message).ToArray();
            }
        }
    }
}
