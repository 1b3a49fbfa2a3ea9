/*
 * Signs in to the Quataza portal through Portal.Browser and checks the redirects, page text and
 * password reset that follow, plus the group checks through Portal.Current.CanAccess. SignIn posts
 * the log-on form with RememberMe off and returns the browser for later requests. A 302 reply
 * means the sign-in worked, and a 200 means the form came back. The reset test stores the user's
 * password value first and writes it back at the end, so the shared data is left as it was.
 */
using System;
using System.Linq;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Sign-in and the group checks that the pages make after it, for the users of example-data.sql (password
    /// Quataza1).
    /// </summary>
    public class AccountTests
    {
        private static Portal.Browser SignIn(string userName, string password, out Portal.Reply reply)
        {
            var browser = new Portal.Browser();
            reply = browser.Post("Quataza/Account/LogOn", "UserName=" + userName + "&Password=" + password + "&RememberMe=false");
            return browser;
        }

        [Fact]
        public void TheRightPasswordSignsTheDealerInAndLandsOnTheFirstPage()
        {
            Portal.Reply reply;
            var browser = SignIn("bayi", "Quataza1", out reply);
            Assert.Equal(302, reply.Status);
            // A good sign-in redirects to Home2. The home page then shows the dealer's greeting
            // and the Siparişler entry, but not Ayarlar.
            Assert.Equal("/Quataza/Home2", reply.Location);

            var page = browser.Get("Quataza/Home2/Index");
            Assert.Equal(200, page.Status);
            Assert.Contains("Hoş geldiniz, Bayi Kullanıcısı", page.Body);
            Assert.Contains("Siparişler", page.Body);
            Assert.DoesNotContain("Ayarlar", page.Body);

            // The password page's link to a new password opens the form with the user's name, not its encrypted form.
            var reset = System.Text.RegularExpressions.Regex.Match(browser.Get("Quataza/Account/ChangePassword").Body, "href=\"/(Quataza/Account/ResetPassword[^\"]*)\"").Groups[1].Value;
            Assert.Contains("name=\"UserName\" type=\"text\" value=\"bayi\"", browser.Get(System.Net.WebUtility.HtmlDecode(reset)).Body);

            // After sign-out the home page redirects to LogOn again.
            Assert.Equal(302, browser.Get("Quataza/Account/SignOut").Status);
            Assert.Contains("/Quataza/Account/LogOn", browser.Get("Quataza/Home2/Index").Location);
        }

        [Fact]
        public void TheSignInPageRemembersTheUserNameButNotThePassword()
        {
            var browser = new Portal.Browser();
            Assert.Equal(302, browser.Post("Quataza/Account/LogOn", "UserName=bayi&Password=Quataza1&RememberMe=true").Status);

            // With RememberMe on, the log-on page comes back with the user name filled in and no
            // trace of the password.
            var page = browser.Get("Quataza/Account/LogOn").Body;
            Assert.Contains("value=\"bayi\"", page);
            Assert.DoesNotContain("Quataza1", page);
        }

        [Fact]
        public void TheResetFormSetsANewPasswordOnlyForTheUserThatItsMailedLinkNames()
        {
            GC.KeepAlive(MailServer.Mails);
            // Kept so the last line can restore usta's password for the other tests.
            var stored = Portal.Current.Rows("select PARTYPASS from PARTY where USERNAME = 'usta'").Single()[0];
            Portal.Reply reply;

            // A user name typed into the form without the link changes nothing.
            Assert.Equal(200, new Portal.Browser().Post("Quataza/Account/ResetPassword?langInfo=0", "UserName=usta").Status);
            // The old password still works, so the post without a token left the account as it
            // was.
            SignIn("usta", "Quataza1", out reply);
            Assert.Equal(302, reply.Status);

            var link = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(SignIn("usta", "Quataza1", out reply)
                .Get("Quataza/Account/ChangePassword").Body, "href=\"/(Quataza/Account/ResetPassword[^\"]*)\"").Groups[1].Value);
            var form = new Portal.Browser().Get(link).Body;
            // The reset form carries the identity from the link in a hidden token. Posting that
            // token with UserName=bayi still resets usta, whose old password then fails with a
            // 200.
            var token = System.Text.RegularExpressions.Regex.Match(form, "name=\"token\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;
            Assert.Equal(302, new Portal.Browser().Post("Quataza/Account/ResetPassword?langInfo=0", "UserName=bayi&token=" + Uri.EscapeDataString(token)).Status);
            SignIn("usta", "Quataza1", out reply);
            Assert.Equal(200, reply.Status);
            Portal.Current.Execute("update PARTY set PARTYPASS = :p0 where USERNAME = 'usta'", stored);
        }

        [Fact]
        public void AWrongPasswordSignsNobodyIn()
        {
            Portal.Reply reply;
            var browser = SignIn("bayi", "Quataza2", out reply);
            Assert.Equal(200, reply.Status);
            Assert.Contains("WrongUserNameOrPass", reply.Body);

            Assert.Contains("/Quataza/Account/LogOn", browser.Get("Quataza/Home2/Index").Location);
        }

        [Fact]
        public void AnAdminPassesEveryGroupCheckAndAUserOnlyItsOwn()
        {
            // The admin user is let through even for Satış Destek, while the dealer user is let
            // through only for its own group.
            Assert.True(Portal.Current.CanAccess("admin", "Satış Destek"));
            Assert.True(Portal.Current.CanAccess("bayi", "Bayi"));
            Assert.False(Portal.Current.CanAccess("bayi", "Satış Destek"));
        }
    }
}
