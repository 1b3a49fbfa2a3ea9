/*
 * End-to-end tests that drive the portal over HTTP as signed-in users, then read the database
 * directly to check what each request stored. SignIn gives each test a fresh browser session.
 * Unique makes names that do not collide between runs. NewProjectRequest and NewContract build the
 * records the tests start from and return their CODE keys. NewContract relies on session state:
 * the product line posted with ProjectId=0 is stored with the contract when NewProject is saved,
 * so those calls must run in one browser and in that order. ContractForm and VisitForm rebuild the
 * full forms that the transfer, approval and visit actions expect.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Project requests (v1), master projects with their contracts (v2) and the visits to them, as the sales
    /// representative of example-data.sql files them and the sales manager approves them. Each test makes its own
    /// projects under a name of its own.
    /// </summary>
    public class ProjectTests
    {
        /// <summary>
        /// Logs in with the shared test password. The login must answer with a 302 redirect, so a
        /// failed login stops the test here rather than in a later request.
        /// </summary>
        private static Portal.Browser SignIn(string userName)
        {
            var browser = new Portal.Browser();
            Assert.Equal(302, browser.Post("Quataza/Account/LogOn", "UserName=" + userName + "&Password=Quataza1&RememberMe=false").Status);
            return browser;
        }

        /// <summary>
        /// Builds a URL-encoded body from name=value strings. Each pair is split at its first '='
        /// only, so a value that holds '=' stays whole. Only the value is escaped, e.g. "Name=A
        /// Blok&amp;x" becomes "Name=A%20Blok%26x". Every pair must contain an '=', because
        /// parts[1] is read unchecked.
        /// </summary>
        private static string Form(params string[] pairs)
        {
            return string.Join("&", pairs.Select(pair =>
            {
                var parts = pair.Split(new[] { '=' }, 2);
                return parts[0] + "=" + Uri.EscapeDataString(parts[1]);
            }));
        }

        /// <summary>
        /// Appends the first 8 hex digits of a new GUID, e.g. "Marina 3f2a9c01". Lookups by NAME in
        /// the shared database then find only this run's row.
        /// </summary>
        private static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Runs a parameterized query through Portal.Current, with :p0 in the SQL for the first
        /// value. Rows come back as string arrays, so numbers, dates and flags are compared as
        /// text.
        /// </summary>
        private static string[][] Rows(string sql, params object[] values)
        {
            return Portal.Current.Rows(sql, values);
        }

        /// <summary>
        /// Posts a new v1 request for party 12 under the given dealer. The id is taken from the
        /// last '='-separated piece of the redirect's Location, so a Location ending in "=57" gives
        /// 57.
        /// </summary>
        private static int NewProjectRequest(Portal.Browser browser, string name, int resellerId)
        {
            var reply = browser.Post("Quataza/Project/NewProjectRequest", Form("Project.Code=0", "Project.Name=" + name, "Project.PartyId=12",
                "Project.StatusByte=1", "Project.ResellerId=" + resellerId, "Project.isNewDeliveryAddress=false"));
            // A 302 means the request was saved. A form that fails validation comes back as 200
            // instead, as ProjectNumbersCountUpPerDealerFromItsReference shows.
            Assert.Equal(302, reply.Status);
            return int.Parse(reply.Location.Split('=').Last());
        }

        /// <summary>
        /// A contract under a new master project of the dealer, with one product line, as NewProject saves it.
        /// </summary>
        private static int NewContract(Portal.Browser browser, string name, out int masterId)
        {
            string master = Unique("Merkez");
            browser.Get("Quataza/Project2/NewMasterProject");
            // The form is opened with a GET before it is posted in the same session. The reply
            // carries no id, so the master is read back by its unique name below.
            browser.Post("Quataza/Project2/NewMasterProject", Form("Code=0", "Name=" + master, "ProjectTypeByte=4", "StructureTypeByte=1",
                "StatusByte=1", "PartyId=12", "ResellerId=2"));
            masterId = int.Parse(Rows("select CODE from BELRORA_PROJECTMASTER where NAME = :p0", master)[0][0]);
            // Opening NewProject for the master must succeed before the product line is posted
            // with ProjectId=0. That line is held by the session and saved with the contract the
            // next POST creates. This is why the contract ends up with exactly one product line:
            // 10 units at 100 less 10% is 90 each, or 900.
            Assert.Equal(200, browser.Get("Quataza/Project2/NewProject?masterProjectId=" + masterId).Status);
            browser.Post("Quataza/Project2/SaveProjectProduct", Form("ProjectId=0", "ProductId=101", "Quantity=10", "UnitPrice=100",
                "StandardDiscount=10", "UnitSalesPrice=90", "ExpectedSalesAmount=900"));
            var reply = browser.Post("Quataza/Project2/NewProject", Form("Project.Code=0", "Project.Name=" + name, "Project.MasterProjectId=" + masterId,
                "Project.PartyId=12", "Project.StatusByte=1", "Project.ResellerId=2", "Project.SubResellerId=300",
                "Project.isNewDeliveryAddress=false", "Project.StartDate=01.02.2027", "Project.EndDate=31.07.2027"));
            // Only the redirect target is checked. The contract's id is then found by its unique
            // name.
            Assert.StartsWith("/Quataza/Project2/EditProject", reply.Location);
            return int.Parse(Rows("select CODE from BELRORA_PROJECT where NAME = :p0", name)[0][0]);
        }

        /// <summary>
        /// The contract form as EditProject shows it, with the sub-dealer given or not.
        /// </summary>
        private static string ContractForm(int contractId, int masterId, string name, bool withSubReseller, params string[] more)
        {
            // STATUS and PROJECTCODE are read from the database and posted back unchanged, so the
            // form matches the contract's current state: status 3 after NewContract and 5 after
            // StartTransfer.
            var status = Rows("select STATUS, PROJECTCODE from BELRORA_PROJECT where CODE = :p0", contractId)[0];
            // The sub-dealer is sent as 300 or as an empty value, which is how the refused
            // transfer is produced. Extra pairs in more, such as isApproved, are appended after
            // the fixed fields.
            return Form(new[] { "Project.Code=" + contractId, "Project.Name=" + name, "Project.MasterProjectId=" + masterId,
                "Project.MasterProject.Code=" + masterId, "Project.MasterProject.StatusByte=1", "Project.PartyId=12",
                "Project.Party.Name=Satış Temsilcisi", "Project.Party.EmailForMailBox=temsilci@company.example",
                "Project.StatusByte=" + status[0], "Project.ProjectCode=" + status[1], "Project.ResellerId=2", "Project.OldResellerId=2",
                "Project.SubResellerId=" + (withSubReseller ? "300" : ""), "Project.isNewDeliveryAddress=false",
                "Project.StartDate=01.02.2027", "Project.EndDate=31.07.2027" }.Concat(more).ToArray());
        }

        [Fact]
        public void AProjectRequestKeepsItsContactRivalAndProducts()
        {
            var browser = SignIn("temsilci");
            string name = Unique("Marina");
            int id = NewProjectRequest(browser, name, 2);

            Assert.Contains(name, browser.Get("Quataza/Project/EditProjectRequest?projectId=" + id).Body);
            // Contacts and rivals are added with GET requests that answer JSON carrying a success
            // flag.
            Assert.Contains("\"success\":true", browser.Get("Quataza/Project/AddProjectContact?projectId=" + id + "&contactId=301").Body);
            Assert.Contains("\"success\":true", browser.Get("Quataza/Project/AddProjectRival?projectId=" + id + "&firm=Rakip&product=Derz&price=40.5").Body);
            // Two product lines are added. 10 at 120 less 10% gives 108 each and 1080 in all; 5 at
            // 80 less 5% gives 76 each and 380.
            browser.Get("Quataza/Project/AddProjectProduct?projectId=" + id + "&ProductId=101&Quantity=10&UnitPrice=120&StandardDiscount=10&UnitSalesPrice=108&ExpectedSalesAmount=1080");
            browser.Get("Quataza/Project/AddProjectProduct?projectId=" + id + "&ProductId=101&Quantity=5&UnitPrice=80&StandardDiscount=5&UnitSalesPrice=76&ExpectedSalesAmount=380");
            // The line to update is found by the data-line attribute that holds UnitPrice=120. Its
            // value is HTML-encoded, so WebUtility.HtmlDecode turns &amp; back into & before it
            // joins the update URL. The appended Quantity=12 and ExpectedSalesAmount=1296 (12 ×
            // 108) are what the stored line must then show.
            string line = Regex.Match(browser.Get("Quataza/Project/EditProjectRequest?projectId=" + id).Body, "data-line=\"([^\"]*UnitPrice=120&amp;[^\"]*)\"").Groups[1].Value;
            Assert.Contains("\"success\":true", browser.Get("Quataza/Project/UpdateProjectProduct?projectId=" + id + "&" + WebUtility.HtmlDecode(line) + "&Quantity=12&ExpectedSalesAmount=1296").Body);

            Assert.Equal("1", Rows("select count(*) from BELRORA_PROJECTCONTACT where PROJECTID = :p0 and CONTACTID = 301", id)[0][0]);
            Assert.Equal("40.5", Rows("select RIVALPRICE from BELRORA_PROJECTRIVAL where PROJECTID = :p0", id)[0][0]);
            // Only lines with an INSERTDATE count. Ordering by CODE puts the updated first line
            // first: "12 1296 120", then "5 380 80".
            Assert.Equal(new[] { "12 1296 120", "5 380 80" }, Rows("select QUANTITY || ' ' || EXPECTEDSALESAMOUNT || ' ' || UNITPRICE from BELRORA_PROJECTPRODUCT where PROJECTID = :p0 and INSERTDATE is not null order by CODE", id).Select(r => r[0]));
            Assert.Contains("Aylin Mimar", browser.Get("Quataza/Project/ListProjectContacts?projectId=" + id).Body);

            // A product line is deleted through the page's form token, not through a link.
            string product = Rows("select CODE from BELRORA_PROJECTPRODUCT where PROJECTID = :p0 and QUANTITY = 5", id)[0][0];
            // A GET to the delete action is answered 404. Only a POST that carries the token taken
            // from the edit page deletes the line, after which one line is left.
            Assert.Equal(404, browser.Get("Quataza/Project/DeleteProjectProduct?projectProductId=" + product).Status);
            Assert.Contains("\"success\":true", browser.Post("Quataza/Project/DeleteProjectProduct?projectProductId=" + product,
                Portal.Token(browser.Get("Quataza/Project/EditProjectRequest?projectId=" + id).Body)).Body);
            Assert.Equal("1", Rows("select count(*) from BELRORA_PROJECTPRODUCT where PROJECTID = :p0 and INSERTDATE is not null", id)[0][0]);
        }

        [Fact]
        public void ProjectNumbersCountUpPerDealerFromItsReference()
        {
            var browser = SignIn("temsilci");
            int first = NewProjectRequest(browser, Unique("Numara"), 301);
            int second = NewProjectRequest(browser, Unique("Numara"), 301);

            string firstCode = Rows("select PROJECTCODE from BELRORA_PROJECT where CODE = :p0", first)[0][0];
            string secondCode = Rows("select PROJECTCODE from BELRORA_PROJECT where CODE = :p0", second)[0][0];
            // A project code is 15 characters and begins with 300301 for dealer 301. The nine
            // digits after the first six of the second request are one more than the first's, e.g.
            // ...000000041 then ...000000042.
            Assert.Equal(15, firstCode.Length);
            Assert.StartsWith("300301", firstCode);
            Assert.Equal(long.Parse(firstCode.Substring(6)) + 1, long.Parse(secondCode.Substring(6)));

            var nameless = browser.Post("Quataza/Project/NewProjectRequest", Form("Project.Code=0", "Project.Name=", "Project.ResellerId=301",
                "Project.isNewDeliveryAddress=false"));
            // An empty name is refused by validation. The form comes back with 200 and the
            // EnterProjectName key instead of a redirect.
            Assert.Equal(200, nameless.Status);
            Assert.Contains("EnterProjectName", nameless.Body);

            // A request that the database refuses is shown again with the error.
            var tooLong = browser.Post("Quataza/Project/NewProjectRequest", Form("Project.Code=0", "Project.Name=" + new string('N', 300),
                "Project.ResellerId=301", "Project.isNewDeliveryAddress=false"));
            // A 300-character name is redisplayed with the validation summary instead of ending
            // the request with an error status.
            Assert.Equal(200, tooLong.Status);
            Assert.Contains("validation-summary-errors", tooLong.Body);
        }

        [Fact]
        public void AMasterProjectKeepsWhatTheSessionHeldAndItsContractIsApprovedByTheManager()
        {
            var rep = SignIn("temsilci");
            int requestId = NewProjectRequest(rep, Unique("Talep"), 2);
            // The v1 request takes contact 300 before the master project's session adds the same
            // contact.
            Assert.Contains("\"success\":true", rep.Get("Quataza/Project/AddProjectContact?projectId=" + requestId + "&contactId=300").Body);
            // Opening the new master form starts the session that the following Save* posts with
            // ProjectId=0 fill. Everything they hold is written under the master once it is saved.
            rep.Get("Quataza/Project2/NewMasterProject");
            // A group posted without ProductGroupByte is refused with a message and adds nothing.
            // Only groups 1 and 5 are stored below.
            Assert.Contains("Ürün grubu sahası zorunludur", rep.Post("Quataza/Project2/SaveProjectProductGroup", Form("ProjectId=0", "StatusByte=1")).Body);
            rep.Post("Quataza/Project2/SaveProjectProductGroup", Form("ProjectId=0", "ProductGroupByte=1", "StatusByte=1"));
            rep.Post("Quataza/Project2/SaveProjectProductGroup", Form("ProjectId=0", "ProductGroupByte=5", "StatusByte=1"));
            rep.Post("Quataza/Project2/SaveRival", Form("ProjectId=0", "Name=Rakip Kimya", "RivalProductName=Mantolama", "RivalPrice=88"));
            rep.Post("Quataza/Project2/SaveContact", Form("ProjectId=0", "ContactId=300"));
            // Saving contact 300 again with RecordPosition=1 must not be answered with the "zaten
            // mevcut" message.
            Assert.DoesNotContain("zaten mevcut", rep.Post("Quataza/Project2/SaveContact", Form("ProjectId=0", "ContactId=300", "RecordPosition=1")).Body);
            string master = Unique("Yalı");
            // An empty name is refused with the page shown again. The valid post then redirects to
            // the Project2 list.
            Assert.Contains("Proje Adı zorunludur.", rep.Post("Quataza/Project2/NewMasterProject", Form("Code=0", "Name=", "ProjectTypeByte=4")).Body);
            Assert.Equal("/Quataza/Project2", rep.Post("Quataza/Project2/NewMasterProject",
                Form("Code=0", "Name=" + master, "ProjectTypeByte=4", "StructureTypeByte=1", "StatusByte=1", "PartyId=12", "ResellerId=2")).Location);
            string masterId = Rows("select CODE from BELRORA_PROJECTMASTER where NAME = :p0", master)[0][0];
            // The session's groups, rival and contact are stored under the master's CODE. No
            // BELRORA_PROJECT row has that code, so the master is not itself a contract.
            Assert.Equal(new[] { "1", "5" }, Rows("select PRODUCTGROUP from BELRORA_PROJECTPRODUCTGROUP where PROJECTID = :p0 order by 1", int.Parse(masterId)).Select(r => r[0]));
            Assert.Equal("Rakip Kimya", Rows("select NAME from BELRORA_PROJECTRIVAL where PROJECTID = :p0", int.Parse(masterId))[0][0]);
            Assert.Equal("300", Rows("select CONTACTID from BELRORA_PROJECTCONTACT where PROJECTID = :p0", int.Parse(masterId))[0][0]);
            Assert.Equal("0", Rows("select count(*) from BELRORA_PROJECT where CODE = :p0", int.Parse(masterId))[0][0]);

            string contract = Unique("A Blok");
            int contractMasterId;
            int contractId = NewContract(rep, contract, out contractMasterId);
            Assert.Contains(contract, rep.Post("Quataza/Report2/Projects", Form("Reseller.Code=0", "SubReseller.Code=0", "Party.Code=0", "MasterProjectId=" + contractMasterId)).Body);
            // The join gives one row per status: the new contract has status 3 and the single
            // product line NewContract posted.
            Assert.Equal(new[] { "3", "1" }, Rows("select p.STATUS, count(pp.CODE) from BELRORA_PROJECT p join BELRORA_PROJECTPRODUCT pp on pp.PROJECTID = p.CODE where p.CODE = :p0 group by p.STATUS", contractId)[0]);

            // Starting the transfer moves the contract from status 3 to 5 and its master to status
            // 2.
            rep.Post("Quataza/Project2/StartTransfer", ContractForm(contractId, contractMasterId, contract, true));
            Assert.Equal("5", Rows("select STATUS from BELRORA_PROJECT where CODE = :p0", contractId)[0][0]);
            Assert.Equal("2", Rows("select STATUS from BELRORA_PROJECTMASTER where CODE = :p0", contractMasterId)[0][0]);

            // The manager signs in with a separate session. Approval sets status 7 and an approval
            // date, which comes back as a non-empty string.
            SignIn("mudur").Post("Quataza/Project2/ApproveProject", ContractForm(contractId, contractMasterId, contract, true, "isApproved=true"));
            var approved = Rows("select STATUS, APPROVALDATE from BELRORA_PROJECT where CODE = :p0", contractId)[0];
            Assert.Equal("7", approved[0]);
            Assert.NotEqual("", approved[1]);
        }

        [Fact]
        public void AContractWithoutSubDealerIsNotTransferredAndARejectedOneIsMarkedSo()
        {
            var rep = SignIn("temsilci");
            string contract = Unique("B Blok");
            int masterId;
            int contractId = NewContract(rep, contract, out masterId);

            var refused = rep.Post("Quataza/Project2/StartTransfer", ContractForm(contractId, masterId, contract, false));
            // Without a sub-dealer the transfer is refused and the status stays 3, so the same
            // contract can then be transferred with the sub-dealer given.
            Assert.Contains("_0BaseCRMSubResellerBosOlamaz", refused.Body);
            Assert.Equal("3", Rows("select STATUS from BELRORA_PROJECT where CODE = :p0", contractId)[0][0]);

            rep.Post("Quataza/Project2/StartTransfer", ContractForm(contractId, masterId, contract, true));
            SignIn("mudur").Post("Quataza/Project2/ApproveProject", ContractForm(contractId, masterId, contract, true, "isApproved=false"));
            // Rejection sets status 6 and leaves APPROVALDATE empty, which is read back as an
            // empty string.
            Assert.Equal(new[] { "6", "" }, Rows("select STATUS, APPROVALDATE from BELRORA_PROJECT where CODE = :p0", contractId)[0]);

            // After rejection the edit page still opens and renders the new-delivery-address
            // fields.
            Assert.Contains("Project.NewDeliveryAddress.AuthorizedPerson", rep.Get("Quataza/Project2/EditProject/" + contractId).Body);
            // DeleteNoneticProducts removes the contract's product line, leaving no product rows
            // for it.
            rep.Get("Quataza/Project2/DeleteNoneticProducts?projectId=" + contractId);
            Assert.Equal("0", Rows("select count(*) from BELRORA_PROJECTPRODUCT where PROJECTID = :p0", contractId)[0][0]);
        }

        /// <summary>
        /// Builds the Visit2 form for a visit by party 12 to customer 2, tied to the master
        /// project. eventId is "0" for a new visit and the stored id for an edit. start is posted
        /// as dd.MM.yyyy HH:mm. The fixed fields include VisitDurationByte 6, which the visit test
        /// sees stored as an end one hour after the start, and a 60-minute reminder. Extra pairs
        /// such as mode are appended.
        /// </summary>
        private static string VisitForm(int masterId, string eventId, string start, params string[] more)
        {
            return Form(new[] { "Event.Code=" + eventId, "Event.SPartyId=12", "EventExt.EventId=" + eventId, "EventExt.ProjectId=" + masterId,
                "EventExt.Project.Code=" + masterId, "Event.SEventDefId=301", "Event.SCustomerId=2", "Event.SCustomer.Code=2",
                "Event.SCustomer.Name=Örnek Yapı Market", "Event.SStartDateTime=" + start, "EventExt.VisitDurationByte=6",
                "EventExt.ProductGroupByte=1", "EventExt.VisitReasonByte=4", "Event.Description=Şantiye ziyareti",
                "Event.SExplanation=Numune", "Event.NotificationBeforeMinutes=60" }.Concat(more).ToArray());
        }

        [Fact]
        public void AVisitToAProjectSetsItsReminderMovesItWhenEditedAndDismissesItWhenDeleted()
        {
            var rep = SignIn("temsilci");
            int masterId;
            NewContract(rep, Unique("Ziyaret"), out masterId);

            // A visit that the database refuses is not shown as saved.
            var refused = rep.Post("Quataza/Visit2/NewVisit", VisitForm(masterId, "0", "20.12.2030 10:30", "mode=save").Replace("Description=", "Description=" + new string('x', 300)));
            // The Replace runs after encoding and lengthens the Description value by 300
            // characters. The reply is a 200 whose JSON holds a Message instead of a redirect.
            Assert.Equal(200, refused.Status);
            Assert.Contains("\"Message\":", refused.Body);

            // With fromProject=true a saved visit redirects back to the master project's edit
            // page.
            var saved = rep.Post("Quataza/Visit2/NewVisit", VisitForm(masterId, "0", "20.12.2030 10:30", "fromProject=true", "mode=save"));
            Assert.Equal("/Quataza/Project2/EditMasterProject/" + masterId + "?fromVisit=True", saved.Location);
            Assert.Equal(200, rep.Get("Quataza/Project2/EditMasterProject/" + masterId + "?fromVisit=True").Status);
            // The visit's event id is read from the extension row that links it to the master.
            string eventId = Rows("select EVENTID from BELRORA_EVENTEXT where PROJECTID = :p0", masterId)[0][0];
            Assert.Contains("Numune", rep.Post("Quataza/Report2/Visits", Form("Customer.Code=0", "SubReseller.Code=0", "Project.Code=0", "SEventDef.Code=0", "Party.Code=0", "ProjectId=" + masterId)).Body);
            Assert.Contains("Numune", rep.Post("Quataza/Report2/Visits", Form("Customer.Code=0", "SubReseller.Code=0", "Project.Code=0", "SEventDef.Code=0", "Party.Code=0", "ProjectId=" + masterId, "VisitDateUpperBound=20.12.2030")).Body);
            // A start of 10:30 with the fixed duration gives an end of 11:30.
            Assert.Equal(new[] { "2030-12-20 11:30:00" }, Rows("select to_char(ENDDATETIME, 'YYYY-MM-DD HH24:MI:SS') from EVENT where EVENTID = :p0", int.Parse(eventId))[0]);
            // The reminder falls 60 minutes before the start, at 09:30, and is not dismissed.
            Assert.Equal(new[] { "2030-12-20 09:30:00", "False" }, Rows("select to_char(NOTIFICATIONDATE, 'YYYY-MM-DD HH24:MI:SS'), ISDISMISSED from SYSTEMNOTIFICATION where OBJECTID = :p0", int.Parse(eventId))[0]);

            // Moving the start a day later to 11:00 moves the end to 12:00. The old reminder is
            // kept but dismissed, and a new one is set for 10:00.
            rep.Post("Quataza/Visit2/EditVisit", VisitForm(masterId, eventId, "21.12.2030 11:00"));
            Assert.Equal(new[] { "2030-12-21 12:00:00" }, Rows("select to_char(ENDDATETIME, 'YYYY-MM-DD HH24:MI:SS') from EVENT where EVENTID = :p0", int.Parse(eventId))[0]);
            Assert.Equal(new[] { new[] { "2030-12-20 09:30:00", "True" }, new[] { "2030-12-21 10:00:00", "False" } },
                Rows("select to_char(NOTIFICATIONDATE, 'YYYY-MM-DD HH24:MI:SS'), ISDISMISSED from SYSTEMNOTIFICATION where OBJECTID = :p0 order by 1", int.Parse(eventId)));

            // mode=delete removes the event and leaves no undismissed reminder for it.
            rep.Post("Quataza/Visit2/EditVisit", VisitForm(masterId, eventId, "21.12.2030 11:00", "mode=delete"));
            Assert.Equal("0", Rows("select count(*) from EVENT where EVENTID = :p0", int.Parse(eventId))[0][0]);
            Assert.Equal("0", Rows("select count(*) from SYSTEMNOTIFICATION where OBJECTID = :p0 and not ISDISMISSED", int.Parse(eventId))[0][0]);
        }

        [Fact]
        public void AVisitNamingBothADealerAndAnotherPlaceIsRefused()
        {
            var reply = SignIn("temsilci").Post("Quataza/Visit/NewVisit", Form("Event.SEventDefId=300", "Event.SCustomerId=2",
                "EventExt.OtherReSeller=Şantiye", "Event.SStartDateTime=22.12.2030 09:00", "EventExt.VisitDurationByte=3",
                "Event.Description=Bayi", "mode=save"));
            Assert.Equal(200, reply.Status);
            // Naming both customer 2 and another place in one visit is refused, and the form is
            // shown again with the VisitProductGroupError key.
            Assert.Contains("VisitProductGroupError", reply.Body);

            // Without the dealer it is saved, and listed under the place.
            string place = Unique("Depo");
            SignIn("temsilci").Post("Quataza/Visit/NewVisit", Form("Event.SEventDefId=300", "EventExt.OtherReSeller=" + place,
                "Event.SStartDateTime=22.12.2030 09:00", "EventExt.VisitDurationByte=3", "Event.Description=Depo", "mode=save"));
            // The record list with type=2 must show the place's unique name in a cell of its own.
            Assert.Contains("<td>" + place + "</td>", SignIn("temsilci").Get("Quataza/Visit/GetPartyVisitRecords?type=2").Body);

            // It is deleted through the visit's form, not through a link.
            var rep = SignIn("temsilci");
            string eventId = Rows("select EVENTID from BELRORA_EVENTEXT where OTHERRESELLER = :p0", place)[0][0];
            // The delete action answers 404 to a GET. A POST with the token from the visit's edit
            // page redirects, and the event row is gone.
            Assert.Equal(404, rep.Get("Quataza/Visit/DeleteVisit?eventId=" + eventId).Status);
            Assert.Equal(302, rep.Post("Quataza/Visit/DeleteVisit?eventId=" + eventId, Portal.Token(rep.Get("Quataza/Visit/EditVisit?eventId=" + eventId).Body)).Status);
            Assert.Empty(Rows("select 1 from EVENT where EVENTID = :p0", int.Parse(eventId)));
        }
    }
}
