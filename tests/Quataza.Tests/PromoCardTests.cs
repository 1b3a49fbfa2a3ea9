/*
 * Tests of promotion-material requests that sign in as the dealer, representative or support user,
 * post the request forms, and check the BELRORA_PROMOCARD row and the listings. Each test first
 * opens a new-request page, which hands out a draft PromoCardId in a hidden field. DraftId reads
 * that id so the following POSTs fill the draft. Delivery holds the delivery fields appended to
 * most posts.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Requests of promotion material (PromoCard2, and the v1 form's own checks): a request is saved with its spec and
    /// quantity and listed with them; each card type asks for its own fields.
    /// </summary>
    public class PromoCardTests
    {
        /// <summary>
        /// Starts with '&amp;' so it can follow the other pairs directly. Its values need no
        /// escaping, so it is not passed through an encoder.
        /// </summary>
        private const string Delivery = "&DeliveryName=Teslim&Telephone=02120000000&Address=Adres";

        /// <summary>
        /// Unlike the other test classes, this sign-in does not check the login's status. A failed
        /// login shows up later as an unexpected reply.
        /// </summary>
        private static Portal.Browser SignIn(string userName)
        {
            var browser = new Portal.Browser();
            browser.Post("Quataza/Account/LogOn", "UserName=" + userName + "&Password=Quataza1&RememberMe=false");
            return browser;
        }

        private static int DraftId(Portal.Browser browser, string url)
        {
            // If the markup does not match, Groups[1].Value is empty and int.Parse throws a
            // FormatException, which fails the test.
            return int.Parse(Regex.Match(browser.Get(url).Body, "name=\"PromoCardId\" type=\"hidden\" value=\"(\\d+)\"").Groups[1].Value);
        }

        [Fact]
        public void ARequestIsSavedWithItsSpecAndQuantityAndListedForTheRequester()
        {
            var dealer = SignIn("bayi");
            var id = DraftId(dealer, "Quataza/PromoCard2/NewPromotion?type=Promotion");

            var reply = dealer.Post("Quataza/PromoCard2/NewPromotion", "PromoCardId=" + id + "&PromoCardTypeId=1&State=0&InsertUserId=11"
                + "&PromoCardSpecId=500&PromoQuantity=40&Explanation=Magaza" + Delivery);
            // The stored row must show spec 500, quantity 40, STATUSID 1, STATE 1 and insert user
            // 11. A draft that was never saved stays at STATE 0, as the plate below shows.
            Assert.Equal(302, reply.Status);
            Assert.Equal(new[] { "500", "40", "1", "1", "11" }, Portal.Current.Rows(
                "select PROMOCARDSPECID, PROMOQUANTITY, STATUSID, STATE, INSERTUSERID from BELRORA_PROMOCARD where PROMOCARDID = :p0", id).Single());

            // size=1000 returns the requests in one page. The requester's listing shows the card
            // with type 1 and its spec's name; the representative's does not, and the support
            // user's does.
            var listed = dealer.Get("Quataza/PromoCard2/_GetPromotionRequests?page=1&size=1000").Body;
            Assert.Contains("\"PromoCardId\":" + id + ",\"PromoCardTypeId\":1,\"SpecType\":\"Seramik yapıştırıcı kartı\"", listed);
            Assert.DoesNotContain("\"PromoCardId\":" + id + ",", SignIn("temsilci").Get("Quataza/PromoCard2/_GetPromotionRequests?page=1&size=1000").Body);
            Assert.Contains("\"PromoCardId\":" + id + ",", SignIn("destek").Get("Quataza/PromoCard2/_GetPromotionRequests?page=1&size=1000").Body);
        }

        [Fact]
        public void EachCardTypeAsksForItsOwnFields()
        {
            var dealer = SignIn("bayi");
            var card = DraftId(dealer, "Quataza/PromoCard2/NewPromotion?type=Promotion");
            // Spec -1 without a quantity raises PromoCard21_NAR and not PromoCard23. Once a
            // quantity is given, PromoCard23 appears.
            var noQuantity = dealer.Post("Quataza/PromoCard2/NewPromotion", "PromoCardId=" + card + "&PromoCardTypeId=1&PromoCardSpecId=-1&Explanation=x" + Delivery).Body;
            Assert.Contains("PromoCard21_NAR", noQuantity);
            Assert.DoesNotContain("PromoCard23", noQuantity);
            Assert.Contains("PromoCard23", dealer.Post("Quataza/PromoCard2/NewPromotion", "PromoCardId=" + card + "&PromoCardTypeId=1&PromoCardSpecId=-1&PromoQuantity=5&Explanation=x" + Delivery).Body);

            var canvas = DraftId(dealer, "Quataza/PromoCard2/NewPromotion?type=Canvas");
            var flat = dealer.Post("Quataza/PromoCard2/NewPromotion", "PromoCardId=" + canvas + "&PromoCardTypeId=3&PromoCardSpecId=503&PromoQuantity=1&Information=i&Explanation=x&Width=0&Height=2" + Delivery).Body;
            // A canvas with Width 0 gets the PromoCardSize message.
            Assert.Contains("PromoCardSize", flat);

            var plate = DraftId(dealer, "Quataza/PromoCard2/NewPromotion?type=Plate");
            // Leaving out Information and DeliveryName brings both messages, while the Explanation
            // message is absent for this type.
            var noInfo = dealer.Post("Quataza/PromoCard2/NewPromotion", "PromoCardId=" + plate + "&PromoCardTypeId=5&PromoQuantity=1&Width=2&Height=1&DeliveryName=&Telephone=1&Address=a").Body;
            Assert.Contains("Tabela Bilgileri zorunludur.", noInfo);
            Assert.Contains("Teslim Adı zorunludur.", noInfo);
            Assert.DoesNotContain("Açıklama zorunludur.", noInfo);

            // The refused post leaves the draft at STATE 0.
            Assert.Equal("0", Portal.Current.Rows("select STATE from BELRORA_PROMOCARD where PROMOCARDID = :p0", plate).Single()[0]);

            // The v1 promotion form takes "Other" (-1) as a spec, and asks for one when none is chosen.
            var promotion = DraftId(dealer, "Quataza/PromoCard/NewPromoCardRequest?promoCardType=1");
            Assert.Contains("PleaseSelectAPromoCardType", dealer.Post("Quataza/PromoCard/NewPromoCardRequest?promoCardType=1", "PromoCardId=" + promotion + "&PromoCardTypeId=1&PromoQuantity=5&PromoCardSpecId=" + Delivery).Body);
            Assert.Equal(302, dealer.Post("Quataza/PromoCard/NewPromoCardRequest?promoCardType=1", "PromoCardId=" + promotion + "&PromoCardTypeId=1&PromoQuantity=5&PromoCardSpecId=-1&PromoCardSpecOther=Afiş" + Delivery).Status);

            // The v1 form: a plate without a quantity is shown again with the message.
            var v1 = DraftId(dealer, "Quataza/PromoCard/NewPromoCardRequest?promoCardType=5");
            var page = dealer.Post("Quataza/PromoCard/NewPromoCardRequest?promoCardType=5", "PromoCardId=" + v1 + "&PromoCardTypeId=5&PromoQuantity=&Width=2&Height=1" + Delivery);
            Assert.Equal(200, page.Status);
            Assert.Contains("PromoQuantityCanNotBeNull", page.Body);

            // Saved with a quantity, the request's edit form shows that quantity chosen.
            Assert.Equal(302, dealer.Post("Quataza/PromoCard/NewPromoCardRequest?promoCardType=5", "PromoCardId=" + v1 + "&PromoCardTypeId=5&PromoQuantity=7&Width=2&Height=1" + Delivery).Status);
            // The quantity select renders 7 as its selected option.
            Assert.Contains("<option selected=\"selected\" value=\"7\">7</option>", dealer.Get("Quataza/PromoCard/EditPromoCardRequest?promoCardId=" + v1).Body);
        }

        [Fact]
        public void AV1RequestIsChangedOnlyByItsRequesterWhileNewAndDeletedOnlyThroughItsForm()
        {
            var dealer = SignIn("bayi");
            var other = SignIn("temsilci");
            var id = DraftId(dealer, "Quataza/PromoCard/NewPromoCardRequest?promoCardType=5");
            var form = "PromoCardId=" + id + "&PromoCardTypeId=5&PromoQuantity=7&Width=2&Height=1" + Delivery;
            // The representative's post to the dealer's draft is answered 404 even when it names
            // user 12 as the inserter. The dealer's own post redirects.
            Assert.Equal(404, other.Post("Quataza/PromoCard/NewPromoCardRequest?promoCardType=5", form + "&InsertUserId=12").Status);
            Assert.Equal(302, dealer.Post("Quataza/PromoCard/NewPromoCardRequest?promoCardType=5", form + "&InsertUserId=11").Status);

            // An edit keeps the stored status and owner; another user's edit, and one after the request is processed, are refused.
            Assert.Equal(404, other.Post("Quataza/PromoCard/EditPromoCardRequest?promoCardType=5", form).Status);
            // The edit posts quantity 8 with StatusByte 2 and InsertUserId 12, yet only the
            // quantity changes: STATUSID stays 1 and the owner stays 11.
            Assert.Equal(302, dealer.Post("Quataza/PromoCard/EditPromoCardRequest?promoCardType=5", form.Replace("PromoQuantity=7", "PromoQuantity=8") + "&StatusByte=2&InsertUserId=12").Status);
            Assert.Equal(new[] { "8", "1", "11" }, Portal.Current.Rows("select PROMOQUANTITY, STATUSID, INSERTUSERID from BELRORA_PROMOCARD where PROMOCARDID = :p0", id).Single());
            // Setting STATUSID to 2 directly marks the request as processed, after which even the
            // dealer's edit gets 404.
            Portal.Current.Execute("update BELRORA_PROMOCARD set STATUSID = 2 where PROMOCARDID = :p0", id);
            Assert.Equal(404, dealer.Post("Quataza/PromoCard/EditPromoCardRequest?promoCardType=5", form).Status);

            var edit = "Quataza/PromoCard/EditPromoCardRequest?promoCardId=" + id;
            // A GET to delete is 404. The other user's POST, with a token taken from his own view
            // of the edit page, is 404. The owner's POST with his token redirects and removes the
            // row.
            Assert.Equal(404, dealer.Get("Quataza/PromoCard/DeletePromoCardRequest?promoCardId=" + id).Status);
            Assert.Equal(404, other.Post("Quataza/PromoCard/DeletePromoCardRequest?promoCardId=" + id, Portal.Token(other.Get(edit).Body)).Status);
            Assert.Equal(302, dealer.Post("Quataza/PromoCard/DeletePromoCardRequest?promoCardId=" + id, Portal.Token(dealer.Get(edit).Body)).Status);
            Assert.Empty(Portal.Current.Rows("select 1 from BELRORA_PROMOCARD where PROMOCARDID = :p0", id));
        }
    }
}
