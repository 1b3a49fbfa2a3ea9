/*
 * Drives the announcement pages through Portal.Browser sessions signed in as the users pazarlama
 * and bayi, and checks the stored rows through Portal.Current.Rows. Each test tags its texts with
 * a random eight-character mark so its rows and page text can be told apart from those of other
 * runs. Draft ids are read from the hidden field of the new-announcement page and posted back with
 * the form. The tests cover listing by date and by party limit, deletion, the sign-in page's
 * visual announcements, and the validation messages of both form versions.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Announcements of the marketing unit (Announcement2, and the v1 form's own checks): published ones are listed
    /// and shown on the sign-in page only between their dates.
    /// </summary>
    public class AnnouncementTests
    {
        /// <summary>
        /// Unlike the sign-in in the complaint tests, this one does not assert the 302 of the
        /// log-on post, so a failed sign-in shows up only in a later assertion.
        /// </summary>
        private static Portal.Browser SignIn(string userName)
        {
            var browser = new Portal.Browser();
            browser.Post("Quataza/Account/LogOn", "UserName=" + userName + "&Password=Quataza1&RememberMe=false");
            return browser;
        }

        /// <summary>
        /// Formats in the day-first pattern the forms post, then escapes it for a form body, so a
        /// space becomes %20 and each colon %3A.
        /// </summary>
        private static string Date(DateTime date)
        {
            return Uri.EscapeDataString(date.ToString("dd.MM.yyyy HH:mm:ss"));
        }

        /// <summary>
        /// Needs the page to render the hidden AnnouncementId field; without a match the group is
        /// "" and int.Parse throws FormatException.
        /// </summary>
        private static int DraftId(Portal.Reply form)
        {
            return int.Parse(Regex.Match(form.Body, "name=\"AnnouncementId\" type=\"hidden\" value=\"(\\d+)\"").Groups[1].Value);
        }

        [Fact]
        public void APublishedAnnouncementIsListedAndShownOnlyInItsDates()
        {
            var browser = SignIn("pazarlama");
            // Eight hex characters of a fresh GUID, so a description such as "Duyuru 1a2b3c4d" is
            // unique to this run.
            var mark = Guid.NewGuid().ToString("N").Substring(0, 8);

            // Fetching the form already creates a draft row: the third test reads its STATE back
            // as 0 after only failed posts.
            var id = DraftId(browser.Get("Quataza/Announcement2/NewAnnouncement"));
            var saved = browser.Post("Quataza/Announcement2/NewAnnouncement", "AnnouncementId=" + id + "&Type=1&State=0&InsertUserId=16&Description=Duyuru+" + mark
                + "&Url=" + Uri.EscapeDataString("http://www.quataza.example/" + mark)
                + "&StartDate=" + Date(DateTime.Now.AddHours(-1)) + "&EndDate=" + Date(DateTime.Now.AddDays(1)) + "&IsContinuous=false");
            // A redirect marks a save; a rejected post answers the form page again instead.
            Assert.Equal(302, saved.Status);
            // The form posts State=0, yet the saved row holds STATE 1, so saving sets the state
            // itself.
            Assert.Equal(new[] { "1", "1", "16" }, Portal.Current.Rows("select TYPE, STATE, INSERTUSERID from BELRORA_ANNOUNCEMENT where ANNOUNCEMENTID = :p0", id).Single());

            // A second draft that starts tomorrow and has no end date, to show that the default
            // list leaves out announcements that have not begun.
            var later = DraftId(browser.Get("Quataza/Announcement2/NewAnnouncement"));
            browser.Post("Quataza/Announcement2/NewAnnouncement", "AnnouncementId=" + later + "&Type=1&State=0&InsertUserId=16&Description=Sonra+" + mark
                + "&StartDate=" + Date(DateTime.Now.AddDays(1)) + "&IsContinuous=true");

            // size=1000 keeps both marks on the first page, so a missing text means it was
            // filtered out, not paged away.
            var listed = browser.Get("Quataza/Announcement2/_GetAnnouncements?partyLimited=false&type=1&page=1&size=1000").Body;
            Assert.Contains("Duyuru " + mark, listed);
            Assert.DoesNotContain("Sonra " + mark, listed);
            // With partyLimited=true the not-yet-started announcement is listed too.
            Assert.Contains("Sonra " + mark, browser.Get("Quataza/Announcement2/_GetAnnouncements?partyLimited=true&type=1&page=1&size=1000").Body);

            // A second browser with its own cookies, so the dealer's session leaves the marketing
            // session untouched.
            var dealer = SignIn("bayi");
            Assert.Contains("Duyuru " + mark, dealer.Get("Quataza/Announcement/GetAllAnnouncements?pageSize=1000").Body);

            // The delete goes through the edit form with mode=delete; the other field values only
            // need to satisfy the form.
            Assert.Equal(302, browser.Post("Quataza/Announcement2/EditAnnouncement/" + id, "AnnouncementId=" + id + "&Type=1&State=1&Description=x&IsContinuous=true&mode=delete").Status);
            Assert.Empty(Portal.Current.Rows("select 1 from BELRORA_ANNOUNCEMENT where ANNOUNCEMENTID = :p0", id));
        }

        [Fact]
        public void AVisualAnnouncementShowsItsPictureOnTheSignInPageFromItsStart()
        {
            var browser = SignIn("pazarlama");
            var mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            // One announcement already started and one starting in two days; start.Day goes into
            // both the description and the image name so the two can be told apart on the page.
            foreach (var start in new[] { DateTime.Now.AddHours(-1), DateTime.Now.AddDays(2) })
            {
                var reply = browser.Post("Quataza/Announcement2/NewVisualAnnouncement", "AnnouncementId=0&Type=0&State=0&Description=Gorsel+" + mark + start.Day
                    + "&ImagePath=" + Uri.EscapeDataString("/NFileUpload.axd?file=" + mark + start.Day + ".png")
                    + "&StartDate=" + Date(start) + "&IsContinuous=true");
                Assert.Equal(302, reply.Status);
            }

            // A fresh browser with no cookies, so the page is the one shown before anyone signs
            // in.
            var page = new Portal.Browser().Get("Quataza/Account/LogOn").Body;
            Assert.Contains("Gorsel " + mark + DateTime.Now.AddHours(-1).Day, page);
            Assert.Contains("/NFileUpload.axd?file=" + mark + DateTime.Now.AddHours(-1).Day + ".png", page);
            Assert.DoesNotContain("Gorsel " + mark + DateTime.Now.AddDays(2).Day, page);
        }

        [Fact]
        public void TheFormsRejectAWrongUrlMissingDatesAndAVisualAnnouncementWithoutPicture()
        {
            var browser = SignIn("pazarlama");
            var id = DraftId(browser.Get("Quataza/Announcement2/NewAnnouncement"));
            // A fixed start today at 10:00, so the backwards end date is always one hour or one
            // day earlier.
            var start = DateTime.Today.AddHours(10);

            // The URL has no scheme, and IsContinuous=true means no end date is required, so only
            // the URL message may appear.
            var url = browser.Post("Quataza/Announcement2/NewAnnouncement", "AnnouncementId=" + id + "&Type=1&Description=d&IsContinuous=true"
                + "&StartDate=" + Date(start) + "&Url=" + Uri.EscapeDataString("www.quataza.example")).Body;
            Assert.Contains("Url_NotValid", url);
            Assert.DoesNotContain("Finish_Date_Required", url);

            // Not continuous and no EndDate, so the end date is required.
            var dates = browser.Post("Quataza/Announcement2/NewAnnouncement", "AnnouncementId=" + id + "&Type=1&Description=d&IsContinuous=false&StartDate=" + Date(start)).Body;
            Assert.Contains("Finish_Date_Required", dates);
            // An end one hour before the start is refused with a message holding ANNOUNCEMENTDATE.
            var backwards = browser.Post("Quataza/Announcement2/NewAnnouncement", "AnnouncementId=" + id + "&Type=1&Description=d&IsContinuous=false"
                + "&StartDate=" + Date(start) + "&EndDate=" + Date(start.AddHours(-1))).Body;
            Assert.Contains("ANNOUNCEMENTDATE", backwards);

            // The document viewer leads to no other site.
            Assert.Contains("not_found.png", browser.Get("Quataza/AnnouncementDocument/DocumentViewer?fileName=a&path="
                + Uri.EscapeDataString(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("http://elsewhere.example/")))).Location);

            // Type=0 without ImagePath is refused, since a visual announcement needs its picture.
            Assert.Contains("Image_File_Requiredfor_Type", browser.Post("Quataza/Announcement2/NewVisualAnnouncement",
                "AnnouncementId=0&Type=0&Description=d&IsContinuous=true&StartDate=" + Date(start)).Body);
            // None of the refused posts changed the draft, which still has STATE 0.
            Assert.Equal("0", Portal.Current.Rows("select STATE from BELRORA_ANNOUNCEMENT where ANNOUNCEMENTID = :p0", id).Single()[0]);

            // The v1 form checks the URL in the same form and shows the page again.
            var v1 = browser.Post("Quataza/Announcement/NewAnnouncement", "AnnouncementId=" + id + "&Type=1&Description=d&IsContinuous=true"
                + "&StartDate=" + Date(start) + "&Url=" + Uri.EscapeDataString("ftp://quataza.example"));
            // The v1 form answers 200 with the page again rather than a redirect.
            Assert.Equal(200, v1.Status);
            Assert.Contains("PLEASE_FORMAT_EXAMPLE_HTTP_SITE_COM", v1.Body);
            Assert.Contains("BASLANGIC_TARIHI_BITIS_TARIHINDEN_ONCE_OLAMAZ", browser.Post("Quataza/Announcement/NewAnnouncement", "AnnouncementId=" + id
                + "&Type=1&Description=d&IsContinuous=false&StartDate=" + Date(start) + "&EndDate=" + Date(start.AddDays(-1))).Body);
            Assert.DoesNotContain("PLEASE_FORMAT_EXAMPLE_HTTP_SITE_COM", browser.Post("Quataza/Announcement/NewAnnouncement", "AnnouncementId=" + id
                + "&Type=1&Description=d&IsContinuous=true&StartDate=" + Date(start) + "&Url=" + Uri.EscapeDataString("http://www.quataza.example/")).Body);
        }
    }
}
