/*
 * Handles sign-in, sign-out and password recovery for the CRM web front end. Two login actions
 * apply the same checks in the same order: username and password are present, a party is found by
 * that username, its activation status is Mailed or Active, and the password matches the stored
 * SHA-512 hash. LogOn2 returns its errors as JSON, while LogOn shows the form again with
 * ModelState errors. On success both actions set the forms-auth cookie, then keep or remove an
 * AES-encrypted remember-me cookie, then call InnerLogin, which fills LogonDetail.Current, caches
 * the chosen language and saves a login log entry. RemindPassword and ResetPassword look the user
 * up, send a mail through HomeController helpers, and ResetPassword also replaces the stored
 * password hash with one for a newly generated random password.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using Dorlevel.CRM.Common.Config;
using Dorlevel.CRM.Common.Controllers;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Enum;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Web.Configuration;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Core.Cache;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.ExceptionHandling;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Reporting.Engine;
using Dorlevel.CRM.Main.Models;

namespace Dorlevel.CRM.Quataza.Controllers
{
    /// <summary>
    /// The class declares no fields: each action keeps per-user state in LogonDetail.Current and
    /// the cache, so every request reads and writes those shared objects instead.
    /// </summary>
    public class AccountController : CRM2Controller
    {
        /// <summary>
        /// Landing page, which puts the external announcements into ViewBag for the view to list.
        /// </summary>
        public ActionResult Index()
        {
            var Announcements = AnnouncementController.GetExternalAnnouncements();

            ViewBag.Announcements = Announcements;

            return View();
        }

        // **************************************************************************
        // URL: /Account/LogOn2
        public ActionResult LogOn2(string newPasswordSuccess)
        {
            //Kullanıcı resetlemişse model build edilen ActionResult'a bu bilgiyi taşıyor.

            ViewBag.newPasswordSuccess = newPasswordSuccess;

            //Eger cookie mevcutsa , credentials bilgileri doldurulur.
            if (ControllerContext.HttpContext.Request.Cookies.AllKeys.Contains("QuatazaLogin"))
            {
                // The cookie holds only the username, AES-encrypted under the "user" key, and
                // never a password, so the password box always starts empty and RemindedPass is
                // set to an empty string.
                var userAndPass = ControllerContext.HttpContext.Request.Cookies["QuatazaLogin"];
                var userName = userAndPass["user"];
                var logonModel = new LogonModel();
                // The false flag reverses the true that SaveCredentialsOnCookie passes when it
                // writes this value, which turns the cookie text back into the plain username.
                logonModel.UserName = CRMSecurity.GetAes(userName, false);
                logonModel.RememberMe = true;
                ViewBag.RemindedPass = "";
                return View(logonModel);
            }
            ViewBag.RemindedPass = "";
            // With no remember-me cookie, the form starts blank and the checkbox is off.
            return View(new LogonModel { RememberMe = false });
        }

        /// <summary>
        /// Same checks as the POST LogOn action, but the errors go into a ModelDto and are returned
        /// through NJson, and a success answers with NRedirect instead of Redirect.
        /// </summary>
        [HttpPost]
        public ActionResult LogOn2(LogonModel model, string returnUrl)
        {
            // Kullanıcı gerekli kontrolleri sağlıyorsa loggin olup controll panele yönlendirililecek

            PartyEntity party;
            var controllerAndAction = string.Empty;
            var success = false;

            //ajax ile fonksiyonlar yapıldığı için modelstate.addmodel hatası veriyor,
            var modeldto = new Dorlevel.CRM.Dto.ModelDto();


            // The checks run in order and stop at the first failure, so each request reports one
            // error at most; if both fields are empty, only "Username required" comes back.
            if (model.UserName.NotAssigned())
                modeldto.AddError(string.Format(LangTranslator.CrmLangTranslate(LangCRM._0_Required),
                                                LangTranslator.CrmLangTranslate(LangCRM.Username)));
            else if (model.Password.NotAssigned())
                modeldto.AddError(string.Format(LangTranslator.CrmLangTranslate(LangCRM._0_Required),
                                                LangTranslator.CrmLangTranslate(LangCRM.Password)));
            else
            {
                // The default forms-auth URL is read here only so it can later replace a returnUrl
                // of "/".
                controllerAndAction = FormsAuthentication.DefaultUrl;
                //kontrol edilen kullanıcı ile gelen kullanıcı adı eşleştirilir.
                party = PartyDAO.GetPartyByUserName(model.UserName);

                // An unknown username and a wrong password (see below) give the same
                // WrongUserNameOrPass message.
                if (party.NotAssigned())
                    modeldto.AddError(LangTranslator.CrmLangTranslate(LangCRM.WrongUserNameOrPass));
                else
                {
                    // Any status other than Mailed or Active is refused with PartyisNotActiveYet
                    // before the password is checked, so even a correct password gets this
                    // message.
                    if (party.ActivationStatus == PartyActivationStatusEnum.Mailed ||
                        party.ActivationStatus == PartyActivationStatusEnum.Active)
                    {
                        // The typed password is compared with the SHA-512 hash kept in PartyPass,
                        // the same kind of hash that ResetPassword stores through CalculateSha512.
                        var isPasswordRight = CRMSecurity.CompareSha512(model.Password, party.PartyPass);
                        if (isPasswordRight)
                        {
                            // RememberMe also makes the forms-auth ticket cookie persistent rather
                            // than limited to the session.
                            FormsAuthentication.SetAuthCookie(model.UserName, model.RememberMe);

                            //Beni hatırla checkbox'ı secilmisse cookie'ye kayıt edilir.
                            if (model.RememberMe)
                            {
                                // Replaces any earlier remember-me cookie with a fresh one that
                                // lasts 30 days.
                                SaveCredentialsOnCookie(model.UserName);
                            }
                            else
                            {
                                // Unticking the box expires a remember-me cookie left from an
                                // earlier login, so the next visit starts with a blank form.
                                DeleteCredentialsOnCookie();
                            }

                            // Runs only after the cookies are decided, and passes party.Name as
                            // the display name kept in LogonDetail.
                            InnerLogin(party, model.UserName, party.Name, model.CurrentLanguage);
                            success = true;
                        }
                        else
                            modeldto.AddError(LangTranslator.CrmLangTranslate(LangCRM.WrongUserNameOrPass));
                    }
                    else
                        modeldto.AddError(LangTranslator.CrmLangTranslate(LangCRM.PartyisNotActiveYet));
                }
            }

            if (success)
            {
                // A returnUrl of exactly "/" is swapped for the default forms-auth URL; any other
                // value is left as it is.
                if (returnUrl.Assigned() && returnUrl.Equals("/"))
                {
                    //burasi sso gibi bir durum anasayfa solution gordugu action un url'ni yazdigimiz icin kullanicinin girdigi home page geri ediliyor.
                    returnUrl = controllerAndAction;
                }

                // Only a non-empty local URL is followed. An empty, null or external returnUrl
                // falls through to the Home2 index page.
                if (returnUrl.Assigned() && Url.IsLocalUrl(returnUrl))
                {
                    return NRedirect(returnUrl);
                }
                else
                {
                    return NRedirect(Url.Action("Index", "../Quataza/Home2"));
                }
            }
            else
            {
                // On failure nothing is redirected: the posted model and the collected
                // notifications are returned as JSON for the ajax caller to show.
                return NJson(model, modeldto.Notifications);
            }
        }

        // **************************************************************************
        // URL: /Account/LogOn
        public ActionResult LogOn(string newPasswordSuccess)
        {
            //Kullanıcı resetlemişse model build edilen ActionResult'a bu bilgiyi taşıyor.
            ViewBag.newPasswordSuccess = newPasswordSuccess;
            // Same as LogOn2's GET action, plus the external announcements that the LogOn view
            // shows next to the form.
            var Announcements = AnnouncementController.GetExternalAnnouncements();

            ViewBag.Announcements = Announcements;
            //Eger cookie mevcutsa , credentials bilgileri doldurulur.
            if (ControllerContext.HttpContext.Request.Cookies.AllKeys.Contains("QuatazaLogin"))
            {
                // Reads the username from the remember-me cookie exactly as LogOn2 does.
                var userAndPass = ControllerContext.HttpContext.Request.Cookies["QuatazaLogin"];
                var userName = userAndPass["user"];
                var logonModel = new LogonModel();
                logonModel.UserName = CRMSecurity.GetAes(userName, false);
                logonModel.RememberMe = true;
                ViewBag.RemindedPass = "";
                return View(logonModel);
            }
            ViewBag.RemindedPass = "";
            return View(new LogonModel { RememberMe = false });
        }

        // **************************************************************************
        // URL: /Account/LogOn
        // Kullanıcı gerekli kontrolleri sağlıyorsa loggin olup controll panele yönlendirililecek
        [HttpPost]
        public ActionResult LogOn(LogonModel model, string returnUrl)
        {
            // Mirrors POST LogOn2 step by step, but reports errors through ModelState so the view
            // can show them, and redirects with the plain Redirect.
            PartyEntity party;
            var controllerAndAction = string.Empty;
            var success = false;
            if (model.UserName.NotAssigned())
                ModelState.AddModelError("", string.Format(LangTranslator.CrmLangTranslate(LangCRM._0_Required),
                                                LangTranslator.CrmLangTranslate(LangCRM.Username)));
            else if (model.Password.NotAssigned())
                ModelState.AddModelError("", string.Format(LangTranslator.CrmLangTranslate(LangCRM._0_Required),
                                                LangTranslator.CrmLangTranslate(LangCRM.Password)));
            else
            {
                controllerAndAction = FormsAuthentication.DefaultUrl;
                //kontrol edilen kullanıcı ile gelen kullanıcı adı eşleştirilir.
                party = PartyDAO.GetPartyByUserName(model.UserName);

                if (party.NotAssigned())
                    ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.WrongUserNameOrPass));
                else
                {
                    if (party.ActivationStatus == PartyActivationStatusEnum.Mailed ||
                        party.ActivationStatus == PartyActivationStatusEnum.Active)
                    {
                        var isPasswordRight = CRMSecurity.CompareSha512(model.Password, party.PartyPass);
                        if (isPasswordRight)
                        {
                            FormsAuthentication.SetAuthCookie(model.UserName, model.RememberMe);

                            //Beni hatırla checkbox'ı secilmisse cookie'ye kayıt edilir.
                            if (model.RememberMe)
                            {
                                SaveCredentialsOnCookie(model.UserName);
                            }
                            else
                            {
                                DeleteCredentialsOnCookie();
                            }

                            InnerLogin(party, model.UserName, party.Name, model.CurrentLanguage);
                            success = true;
                        }
                        else
                            ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.WrongUserNameOrPass));
                    }
                    else
                        ModelState.AddModelError("",
                                                 LangTranslator.CrmLangTranslate(LangCRM.PartyisNotActiveYet));
                }
            }

            if (success)
            {
                if (returnUrl.Assigned() && returnUrl.Equals("/"))
                {
                    //burasi sso gibi bir durum anasayfa solution gordugu action un url'ni yazdigimiz icin kullanicinin girdigi home page geri ediliyor.
                    returnUrl = controllerAndAction;
                }

                if (returnUrl.Assigned() && Url.IsLocalUrl(returnUrl))
                {
                    return Redirect(returnUrl);
                }
                else
                {
                    return Redirect(Url.Action("Index", "../Quataza/Home2"));
                }
            }
            // ViewBag lives only for one request, so the announcements must be loaded again before
            // the failed form is shown.
            var Announcements = AnnouncementController.GetExternalAnnouncements();
            ViewBag.Announcements = Announcements;
            // If we got this far, something failed, redisplay form
            return View(model);

        }

        /// <summary>
        /// Expires any existing remember-me cookie first, then writes a new one holding the
        /// encrypted username.
        /// </summary>
        private void SaveCredentialsOnCookie(string userName)
        {
            if (ControllerContext.HttpContext.Request.Cookies.AllKeys.Contains("QuatazaLogin"))
            {
                DeleteCredentialsOnCookie();
            }
            var cookie = new HttpCookie("QuatazaLogin");
            cookie["user"] = CRMSecurity.GetAes(userName, true);
            // The expiry runs 30 days from the server's local time at login; every login with
            // RememberMe pushes it forward again.
            cookie.Expires = DateTime.Now.AddDays(30d);
            // HttpOnly keeps page script from reading the cookie.
            cookie.HttpOnly = true;
            // Secure is set only when this request came over HTTPS, so on plain HTTP the cookie is
            // still sent back.
            cookie.Secure = ControllerContext.HttpContext.Request.IsSecureConnection;
            ControllerContext.HttpContext.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// Does nothing when the request has no remember-me cookie. Otherwise it sends the same
        /// cookie back with yesterday's expiry, which makes the browser drop it.
        /// </summary>
        private void DeleteCredentialsOnCookie()
        {
            if (ControllerContext.HttpContext.Request.Cookies.AllKeys.Contains("QuatazaLogin"))
            {
                var cookie = ControllerContext.HttpContext.Request.Cookies["QuatazaLogin"];
                cookie.Expires = DateTime.Now.AddDays(-1);
                ControllerContext.HttpContext.Response.Cookies.Add(cookie);
            }
        }


        /// <summary>
        /// Fills the shared LogonDetail.Current for the user who just logged in. The party must
        /// have AccountId, NodeId and PerspectiveByte set, because .Value on an empty nullable
        /// throws InvalidOperationException.
        /// </summary>
        private void InnerLogin(PartyEntity party, string userName, string name, LanguageTypeEnum currentLang)
        {
            LogonDetail.Current.PartyId = party.PartyId;
            // RealPartyId starts out equal to PartyId at login.
            LogonDetail.Current.RealPartyId = party.PartyId;
            LogonDetail.Current.UserName = userName;
            LogonDetail.Current.AccountId = party.AccountId.Value;
            LogonDetail.Current.IsAdmin = party.IsAdmin;
            LogonDetail.Current.IsTechnicalAdmin = party.IsTechnicalAdmin;
            LogonDetail.Current.GoogleUser = party.GoogleUser;
            LogonDetail.Current.Account = party.Account;
            LogonDetail.Current.NodeId = party.NodeId.Value;
            LogonDetail.Current.Node = party.Node;
            LogonDetail.Current.Name = name;
            LogonDetail.Current.EmailForMailBox = party.EmailForMailBox;
            LogonDetail.Current.ImagePath = party.ImagePath;
            // CustomParams gets a new empty dictionary, so values from an earlier session of this
            // user are not carried over.
            LogonDetail.Current.CustomParams = new Dictionary<string, object>();
            LogonDetail.Current.PartyExternalRef = party.ExternalRef;
            LogonDetail.Current.Perspective = party.PerspectiveByte.Value;

            // The currency is always the configured default, not anything stored on the party.
            var currentCurrencyId = CommonExtension.ToInt(CRMWebConfiguration.DefaultCurrencyId);
            var currentCurrencyEntity = BaseDAO.Get<CurrencyEntity>(currentCurrencyId);
            LogonDetail.Current.Currency = currentCurrencyEntity;

            LogonDetail.Current.IsAuthenticated = true;

            Dorlevel.Framework.Core.Security.Authorization2.NAuthorizer.SetUserContext(new CrmUserEntity { Id = party.PartyId });

            // The language is cached for 24 hours under the key
            // "<accountId>_<partyId>_CurrentLang"; for example, account 5 and party 12 give
            // "5_12_CurrentLang".
            NCache.Current.Put(LogonDetail.Current.AccountId + "_" + LogonDetail.Current.PartyId + "_CurrentLang", currentLang, new TimeSpan(24, 0, 0));

            {
                // Each successful login saves one AdminLog row of type Login with the current
                // time.
                var log = new AdminLogEntity
                {
                    PartyId = party.PartyId,
                    LogDate = DateTime.Now,
                    LogTypeByte = AdminLogTypeEnum.Login.ToByte()
                };
                BaseDAO.Save(log);
            }
        }

        /// <summary>
        /// The userName argument arrives encrypted and is decrypted with the same GetAes(false)
        /// call used for the remember-me cookie before it is shown.
        /// </summary>
        public ActionResult ResetPassword(string langInfo, string userName)
        {
            ViewBag.langInfo = langInfo;
            var logonModel = new LogonModel();
            logonModel.UserName = CRMSecurity.GetAes(userName, false);
            return View(logonModel);
        }

        /// <summary>
        /// Issues a new random password: builds it, mails it, and only after the mail succeeds
        /// stores its hash on the party.
        /// </summary>
        [HttpPost]
        public ActionResult ResetPassword(LogonModel logonModel, string langInfo, string token)
        {
            ViewBag.langInfo = langInfo;
            // The user is the one the mailed link names, not what the form's box holds.
            logonModel.UserName = CRMSecurity.GetAes(token, false);

            // "1" selects English. Any other value, null included, selects Turkish, and the error
            // messages and the mail use that language.
            if (langInfo == "1")
            {
                logonModel.CurrentLanguage = LanguageTypeEnum.English;
            }
            else
            {
                logonModel.CurrentLanguage = LanguageTypeEnum.Turkish;
            }

            // A null UserName means the token did not decrypt to a name, and the request ends with
            // WritedNameCannotbeNull.
            if (logonModel.UserName != null)
            {
                var party = PartyDAO.GetPartyByUserName(logonModel.UserName);
                // -1 is used in place of a party id when the lookup finds nobody.
                var partyId = party == null ? -1 : party.PartyId;


                // The new password is Base64 of "<partyId>crm<random>". For party 7 and random 42,
                // "7crm42" is 6 ASCII bytes and encodes to "N2NybTQy" with no padding.
                string partyToEncode = EncodeTo64(partyId + "crm" + NextSecureInt(int.MaxValue));
                // Whenever the byte count is not a multiple of three, each "=" padding character
                // is replaced by a second random number, so the final password holds only letters,
                // digits, "+" and "/".
                string partyPass = partyToEncode.Replace("=", NextSecureInt(int.MaxValue).ToString());

                if (party != null && party.EmailForMailBox.Assigned())
                {
                    // The mail goes out before anything is saved, so a failed send returns early
                    // and the old password stays valid.
                    CRMNotificationResult notificationResult = Dorlevel.CRM.Common.Controllers.HomeController.SendPasswordReminderEMail(Request, Url, party, partyPass, logonModel.CurrentLanguage);

                    if (!notificationResult.Success)
                    {
                        ModelState.Clear();
                        ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.EmailCouldnotBeSent, logonModel.CurrentLanguage));
                        return View(logonModel);
                    }

                    //Parti kaydı olan kişiyi tekrar logged-in stauüsüne alıyorum
                    LogonDetail.Current.PartyId = partyId;
                    // The party's fields are copied into LogonDetail and the forms-auth cookie is
                    // set only for the length of the UpdateParty call; both are cleared again
                    // right after it.
                    LogonDetail.Current.UserName = logonModel.UserName;
                    LogonDetail.Current.AccountId = party.AccountId.Value;
                    LogonDetail.Current.IsAdmin = party.IsAdmin;
                    LogonDetail.Current.IsTechnicalAdmin = party.IsTechnicalAdmin;
                    LogonDetail.Current.Account = party.Account;
                    LogonDetail.Current.NodeId = party.NodeId.Value;
                    LogonDetail.Current.Node = party.Node;
                    LogonDetail.Current.IsAuthenticated = true;

                    FormsAuthentication.SetAuthCookie(logonModel.UserName, false);

                    // The plain password travels only in the mail; the party record keeps just its
                    // SHA-512 hash, which the login actions check with CompareSha512.
                    party.PartyPass = CRMSecurity.CalculateSha512(partyPass);

                    PartyDAO.UpdateParty(party);
                    // The sign-out and IsAuthenticated = false leave the user logged out, so they
                    // must sign in again with the mailed password.
                    FormsAuthentication.SignOut();
                    LogonDetail.Current.IsAuthenticated = false;
                }
                else
                {
                    // A missing party gives UserNotRegistered, and a party with no mailbox address
                    // gives UserMailNoExist; in both cases no password is changed.
                    if (party == null)
                    {
                        ModelState.Clear();
                        ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.UserNotRegistered, logonModel.CurrentLanguage));
                        return View(logonModel);
                    }
                    else
                    {
                        ModelState.Clear();
                        ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.UserMailNoExist, logonModel.CurrentLanguage));
                        return View(logonModel);
                    }

                }
                // The translated success text travels as a query value to LogOn, which places it
                // in ViewBag.newPasswordSuccess.
                return RedirectToAction("LogOn", "../Quataza/Account", new { newPasswordSuccess = LangTranslator.CrmLangTranslate(LangCRM.YourNewPasswordSuccess, logonModel.CurrentLanguage) });
            }
            else
            {
                ModelState.Clear();
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.WritedNameCannotbeNull, logonModel.CurrentLanguage));
                return View(logonModel);
            }

        }

        /// <summary>
        /// Returns a value in 0..maxValue-1 by reading four cryptographic random bytes as a uint
        /// and taking the remainder. maxValue must be positive, because a remainder by zero throws
        /// DivideByZeroException.
        /// </summary>
        private static int NextSecureInt(int maxValue)
        {
            var bytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxValue);
        }

        public ActionResult RemindPassword(string langInfo)
        {
            ViewBag.langInfo = langInfo;
            var logonModel = new LogonModel();
            return View(logonModel);
        }

        /// <summary>
        /// Unlike ResetPassword, the username comes straight from the form box and no password is
        /// changed here; the method only asks HomeController to send the reminder-link mail.
        /// </summary>
        [HttpPost]
        public ActionResult RemindPassword(LogonModel logonModel, string langInfo)
        {

            ViewBag.langInfo = langInfo;
            if (langInfo == "1")
            {
                logonModel.CurrentLanguage = LanguageTypeEnum.English;
            }
            else
            {
                logonModel.CurrentLanguage = LanguageTypeEnum.Turkish;
            }
            if (logonModel.UserName != null)
            {
                var party = PartyDAO.GetPartyByUserName(logonModel.UserName);
                var partyId = party == null ? -1 : party.PartyId;

                // The mail is sent only when the party exists and has a mailbox address; otherwise
                // one of the two errors below is shown.
                if (party != null && party.EmailForMailBox.Assigned())
                {
                    CRMNotificationResult notificationResult = Dorlevel.CRM.Common.Controllers.HomeController.SendPasswordReminderLinkEMail(Request, Url, party, logonModel.CurrentLanguage);

                    if (!notificationResult.Success)
                    {
                        ModelState.Clear();
                        ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.EmailCouldnotBeSent, logonModel.CurrentLanguage));
                        return View(logonModel);
                    }
                }
                else
                {
                    if (party == null)
                    {
                        ModelState.Clear();
                        ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.UserNotRegistered, logonModel.CurrentLanguage));
                        return View(logonModel);
                    }
                    else
                    {
                        ModelState.Clear();
                        ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.UserMailNoExist, logonModel.CurrentLanguage));
                        return View(logonModel);
                    }

                }
                // Success sends the user to LogOn with the YouHaveNewPasswordMail message in the
                // newPasswordSuccess value.
                return RedirectToAction("LogOn", "../Quataza/Account", new { newPasswordSuccess = LangTranslator.CrmLangTranslate(LangCRM.YouHaveNewPasswordMail, logonModel.CurrentLanguage) });
            }
            else
            {
                ModelState.Clear();
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.WritedNameCannotbeNull, logonModel.CurrentLanguage));
                return View(logonModel);
            }

        }

        /// <summary>
        /// ASCII encoding turns any non-ASCII character into "?" before Base64. The password text
        /// above is only digits and "crm", so this never changes it.
        /// </summary>
        public static string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(toEncode);
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        /// <summary>
        /// The Logout log row is built from LogonDetail.Current.PartyId before authentication is
        /// cleared, so it records the user who is leaving.
        /// </summary>
        public ActionResult SignOut()
        {
            var log = new AdminLogEntity
            {
                PartyId = LogonDetail.Current.PartyId,
                LogDate = DateTime.Now,
                LogTypeByte = ((byte)AdminLogTypeEnum.Logout)
            };
            BaseDAO.Save(log);

            LogonDetail.Current.IsAuthenticated = false;
            FormsAuthentication.SignOut();

            // After signing out, the user is sent to the LogOn2 page rather than LogOn.
            return RedirectToAction("LogOn2", "../Quataza/Account");
        }

        /// <summary>
        /// Shows the change-password view; this controller has no POST action for it.
        /// </summary>
        public ActionResult ChangePassword()
        {
            return View();
        }
    }
}
