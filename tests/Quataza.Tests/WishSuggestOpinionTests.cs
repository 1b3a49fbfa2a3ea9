using System;
using System.Linq;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Wishes, suggestions and opinions (WishSuggestOpinion2): one sent to a unit is saved for it and listed to that
    /// unit's members and to its sender, not to other units.
    /// </summary>
    public class WishSuggestOpinionTests
    {
        private static Portal.Browser SignIn(string userName)
        {
            var browser = new Portal.Browser();
            browser.Post("Quataza/Account/LogOn", "UserName=" + userName + "&Password=Quataza1&RememberMe=false");
            return browser;
        }

        [Fact]
        public void AWishIsSavedForItsUnitAndListedToItsMembers()
        {
            var dealer = SignIn("bayi");
            var subject = "Istek " + Guid.NewGuid().ToString("N").Substring(0, 8);

            // Unit 4 is the group Satış Destek of the example data.
            var reply = dealer.Post("Quataza/WishSuggestOpinion2/NewWso", "Code=0&ReasonId=Wish&UnitId=4&Subject=" + Uri.EscapeDataString(subject) + "&Message=Mesaj");
            Assert.Equal(302, reply.Status);
            Assert.Equal(new[] { "1", "4", "11" }, Portal.Current.Rows(
                "select REASONID, UNITID, INSERTUSERID from BELRORA_WISHSUGGESTOPINION where SUBJECT = :p0", subject).Single());

            Assert.Contains(subject, dealer.Get("Quataza/WishSuggestOpinion2/_GetWso?page=1&size=1000").Body);
            Assert.Contains(subject, SignIn("destek").Get("Quataza/WishSuggestOpinion2/_GetWso?page=1&size=1000").Body);
            Assert.DoesNotContain(subject, SignIn("musteridestek").Get("Quataza/WishSuggestOpinion2/_GetWso?page=1&size=1000").Body);

            // The v1 form, which posts a new wish's code as 0.
            Assert.Equal(302, dealer.Post("Quataza/WishSuggestOpinion/NewWishSuggestOpinion", "Code=0&InsertUserId=&InsertDate=&ReasonId=Wish&UnitId=4&Subject=v1" + subject + "&Message=Mesaj&Response=").Status);
        }

        [Fact]
        public void AWishIsDeletedOnlyByItsWriterOrItsUnitAndOnlyThroughAForm()
        {
            var dealer = SignIn("bayi");
            var subject = "Silinecek " + Guid.NewGuid().ToString("N").Substring(0, 8);
            dealer.Post("Quataza/WishSuggestOpinion2/NewWso", "Code=0&ReasonId=Wish&UnitId=4&Subject=" + subject + "&Message=Mesaj");
            dealer.Post("Quataza/WishSuggestOpinion/NewWishSuggestOpinion", "Code=0&ReasonId=Wish&UnitId=4&Subject=v1" + subject + "&Message=Mesaj");
            var code = Portal.Current.Rows("select CODE from BELRORA_WISHSUGGESTOPINION where SUBJECT = :p0", subject).Single()[0];
            var v1 = Portal.Current.Rows("select CODE from BELRORA_WISHSUGGESTOPINION where SUBJECT = :p0", "v1" + subject).Single()[0];

            var delete = "Code=" + code + "&ReasonId=Wish&UnitId=4&Subject=" + subject + "&Message=Mesaj&mode=delete";
            Assert.Equal(403, SignIn("musteridestek").Post("Quataza/WishSuggestOpinion2/EditWso", delete).Status);
            Assert.Equal(302, SignIn("destek").Post("Quataza/WishSuggestOpinion2/EditWso", delete).Status);
            Assert.Empty(Portal.Current.Rows("select 1 from BELRORA_WISHSUGGESTOPINION where CODE = :p0", int.Parse(code)));

            // The v1 link deletes nothing.
            Assert.Equal(404, dealer.Get("Quataza/WishSuggestOpinion/DeleteWishSuggestOpinion?wishSuggestOpinionId=" + v1).Status);
            Assert.Single(Portal.Current.Rows("select 1 from BELRORA_WISHSUGGESTOPINION where CODE = :p0", int.Parse(v1)));
        }

        [Fact]
        public void AWishWithoutSubjectIsNotSaved()
        {
            var message = "Konusuz " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var reply = SignIn("bayi").Post("Quataza/WishSuggestOpinion2/NewWso", "Code=0&ReasonId=Opinion&UnitId=6&Subject=&Message=" + Uri.EscapeDataString(message));
            Assert.Contains("_0_Required", reply.Body);
            Assert.Empty(Portal.Current.Rows("select 1 from BELRORA_WISHSUGGESTOPINION where MESSAGE = :p0", message));
        }
    }
}
