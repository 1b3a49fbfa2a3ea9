/*
 * Tests of the dashboard, the Report2 reports and exports, the reconciliation mail and the
 * regional Excel reports. Each signs in as one of the example users and checks the HTML-decoded
 * page text for rows that must or must not appear. The theory runs each report as the dealer while
 * naming customer 600. It expects the dealer's own row and neither the other's row nor its code
 * 100600. Excel files are put in place with Portal.Current.Upload before the forms name them.
 * Mails are read from MailServer.Mails and decoded by Decode.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// The dashboard, the reports of Report2 over the ERP's report tables (through the SQL Server stand-in), their
    /// exports, the reconciliation mails and the regional Excel reports, with the rows of example-data.sql: the
    /// example dealer 100001 (customer 2, representative temsilci) and the other dealer 100600 (customer 600).
    /// </summary>
    public class ReportTests
    {
        private static Portal.Browser SignIn(string userName)
        {
            var browser = new Portal.Browser();
            // The login must redirect with 302, or the test stops here.
            Assert.Equal(302, browser.Post("Quataza/Account/LogOn", "UserName=" + userName + "&Password=Quataza1&RememberMe=false").Status);
            return browser;
        }

        /// <summary>
        /// Requires a 200 reply and returns its body with HTML entities decoded, so assertions can
        /// use plain characters such as ş or &amp; instead of their escaped forms.
        /// </summary>
        private static string Text(Portal.Reply reply)
        {
            Assert.Equal(200, reply.Status);
            return WebUtility.HtmlDecode(reply.Body);
        }

        [Fact]
        public void TheRepresentativesDashboardAddsUpItsDealersRowsAndItsSummaryListsThem()
        {
            var browser = SignIn("temsilci");

            var dashboard = Text(browser.Get("Quataza/Home2/Index"));
            // Risk and cheques of 100001 only: 18.356 and 5.000 + 2.500; those of 100600 are left out.
            Assert.Contains("<td>18.356 </td>", dashboard);
            Assert.Contains("<td>7.500 </td>", dashboard);

            // The summary of today's orders lists the dealer's own customer and not the other
            // dealer's.
            var summary = Text(browser.Get("Quataza/Report2/DisplaySummaryReport?reportTypeId=BELRORATodayOrder"));
            Assert.Contains("Örnek Yapı Market", summary);
            Assert.DoesNotContain("Deneme İnşaat", summary);
        }

        [Theory]
        [InlineData("DeliveredOrder", "DocumentDateLowerBound={10}", "600001", "600002")]
        [InlineData("OpenOrder", "OnlyWaiting=true", "600001", "600002")]
        [InlineData("Invoice", "InvoiceNo=90600001", "0090600001", "0090600002")]
        [InlineData("OpenInvoice", "DocumentDateLowerBound={10}", "Fatura 0090600001", "Fatura 0090600002")]
        [InlineData("Waybill", "DocumentDateLowerBound={10}", "A600001", "A600002")]
        [InlineData("CustomerTransaction", "DocumentDateLowerBound={10}", "0090600001", "0090600002")]
        [InlineData("Cheque", "", "C600001", "C600003")]
        [InlineData("Risk", "", "18356", "11080")]
        [InlineData("DealerSale", "", "201000", "102000")]
        [InlineData("Campaign", "", "32.500,00", "12.000,00")]
        [InlineData("ProgressPayment", "", "PS600001", "PS600002")]
        [InlineData("PaymentMonitoring", "OnlyActualPayments=true&Bank.Code=0", "BO600001", "BO600002")]
        [InlineData("BA_BS", "", "1.416,00", "14.160,00")]
        public void AReportKeepsTheDealersRowsThatPassItsFilter(string report, string filter, string kept, string dropped)
        {
            var browser = SignIn("bayi");
            // The dealer asks for the other dealer's rows (customer 600); the report answers its own.
            var form = "CustomerId=600&" + filter.Replace("{10}", DateTime.Today.AddDays(-10).ToString("dd.MM.yyyy"));

            var result = Text(browser.Post("Quataza/Report2/" + report, form));
            // Spaces are removed on both sides before comparing, so a cell such as "Fatura
            // 0090600001" or a value followed by a space still matches.
            Assert.Contains(kept.Replace(" ", ""), result.Replace(" ", ""));
            Assert.DoesNotContain(dropped.Replace(" ", ""), result.Replace(" ", ""));
            // The other dealer's code must not appear anywhere, whichever report runs.
            Assert.DoesNotContain("100600", result);
        }

        [Fact]
        public void TheCompanyInformationShowsTheDealersDeliveryAddressesAndNotAnothers()
        {
            var browser = SignIn("bayi");
            // Delivery addresses come back as JSON, and the dealer's own 100601 is listed.
            Assert.Contains("\"CustomerCode\":\"100601\"", Text(browser.Get("Quataza/Company2/GetDeliveryAdresses")));

            // Naming customer 600 still shows the dealer's own 1111111111 and not 2222222222.
            var company = Text(browser.Post("Quataza/Company2/CompanyInformation", "CustomerId=600&showCompanyInfo=true"));
            Assert.Contains("Şirket Bilgilerim", company);
            Assert.Contains("1111111111", company);
            Assert.DoesNotContain("2222222222", company);
        }

        [Fact]
        public void AnExportIsTheReportsTableAlone()
        {
            var browser = SignIn("bayi");

            // The xls export is posted with the dealer's own customer 2. It must start with the
            // table and have no page markup or links around it.
            var export = Text(browser.Post("Quataza/Report2/ExportDeliveredOrder?reportType=xls", "CustomerId=2"));
            Assert.StartsWith("<table", export.TrimStart());
            Assert.Contains("600001", export);
            Assert.DoesNotContain("<a href", export);
            Assert.DoesNotContain("<html", export);
        }

        [Fact]
        public void AnInternalUserMustNameTheCustomer()
        {
            var browser = SignIn("admin");

            // Admin is an internal user. Without a CustomerId the invoice report is refused with
            // the message below and shows no invoice.
            var page = Text(browser.Post("Quataza/Report2/Invoice", "InvoiceNo=90600001"));
            Assert.Contains("Cari Kodu : Bu sahanın değeri boş geçilemez.", page);
            Assert.DoesNotContain("0090600001", page);
        }

        [Fact]
        public void ARejectedBaBsReconciliationIsMailedWithItsReasonAndTheDealersRows()
        {
            var mails = MailServer.Mails;
            var browser = SignIn("bayi");
            // The reconciliation has no dates to filter by.
            Assert.DoesNotContain("DocumentDateLowerBound", Text(browser.Get("Quataza/Report2/BA_BS")));

            // approved=false with a cancelText sends the rejection mail, and the reply's JSON
            // Result must be true.
            var reply = browser.Get("Quataza/Report2/SendBA_BSMail?approved=false&customerId=2&cancelText=" + Uri.EscapeDataString("Ekim tutarı eksik"));
            Assert.Contains("\"Result\":true", reply.Body);

            string mail;
            // The list is shared with the mail server, so it is read under a lock on itself.
            lock (mails)
                mail = mails.Select(Decode).LastOrDefault(m => m.Contains("Ekim tutarı eksik"));
            Assert.NotNull(mail);
            Assert.Contains("BA-BS mutabakat formu", mail);
            Assert.Contains("100001 kodlu Bayi Kullanıcısı tarafından reddedilmiştir", mail);
            // The mail carries the dealer's reconciliation amount 1.416,00, the same figure the
            // BA_BS theory case keeps.
            Assert.Contains("1.416,00", mail);
        }

        [Fact]
        public void ARegionalExcelReportIsUploadedListedOverriddenDownloadedAndDeleted()
        {
            var browser = SignIn("admin");
            // GUID names keep each run's files distinct.
            var first = "ege-" + Guid.NewGuid().ToString("N") + ".xls";
            var second = "ege-" + Guid.NewGuid().ToString("N") + ".xls";
            Portal.Current.Upload(first, Encoding.ASCII.GetBytes("first"));
            Portal.Current.Upload(second, Encoding.ASCII.GetBytes("second"));
            Portal.Current.Upload("notlar.txt", Encoding.ASCII.GetBytes("text"));
            const string region = "ReportType=MonthlyResultReport&NodeId=600";

            // Attachments are named only by FileName, so the file must already be uploaded. A .txt
            // name is refused with the Excel-only message.
            Assert.Contains("Sadece excel dosyaları yüklenebilir", Text(browser.Post("Quataza/Report2/ExcelReports", region + "&Attachments[0].FileName=notlar.txt")));
            Assert.Contains("\"FileName\":\"" + first + "\"", browser.Post("Quataza/Report2/ExcelReports", region + "&Attachments[0].FileName=" + first).Body);
            var list = browser.Get("Quataza/Report2/GetExcelReportData?reportType=MonthlyResultReport&nodeId=600").Body;
            Assert.Contains(first, list);

            // A second report of the same kind for the region asks first, then replaces the first.
            Assert.Equal("ConfirmOverride();", browser.Post("Quataza/Report2/ExcelReports", region + "&Attachments[0].FileName=" + second).Body);
            Assert.Contains("\"done\":true", browser.Post("Quataza/Report2/OverrideExistingReport", region + "&Attachments[0].FileName=" + second).Body);
            list = browser.Get("Quataza/Report2/GetExcelReportData?reportType=MonthlyResultReport&nodeId=600").Body;
            Assert.DoesNotContain(first, list);
            // The remaining report's id is taken from the JSON list to download and delete it.
            var id = Regex.Match(list, "\"ReportId\":(\\d+)").Groups[1].Value;

            // An override whose file cannot be saved keeps the report that was there.
            Assert.Contains("\"done\":false", browser.Post("Quataza/Report2/OverrideExistingReport", region + "&Attachments[0].FileName=yok-" + second).Body);
            Assert.Contains(second, browser.Get("Quataza/Report2/GetExcelReportData?reportType=MonthlyResultReport&nodeId=600").Body);

            // The download returns the uploaded bytes, here the ASCII text "second".
            Assert.Equal("second", browser.Get("Quataza/Report2/DownloadExcelFile?reportId=" + id).Body);
            browser.Post("Quataza/Report2/DeleteExcelReport?reportId=" + id, "");
            // After the delete, the region's list has a Total of 0.
            Assert.Contains("\"Total\":0", browser.Get("Quataza/Report2/GetExcelReportData?reportType=MonthlyResultReport&nodeId=600").Body);

            // The representative's list offers his region (node 3) alone and lists its reports; the dealer's node is no region.
            var marmara = "marmara-" + Guid.NewGuid().ToString("N") + ".xls";
            Portal.Current.Upload(marmara, Encoding.ASCII.GetBytes("marmara"));
            Assert.Contains("\"done\":true", browser.Post("Quataza/Report2/OverrideExistingReport", "ReportType=DealerReport&NodeId=3&Attachments[0].FileName=" + marmara).Body);
            Assert.DoesNotContain("Örnek Yapı Market", Text(browser.Get("Quataza/Report2/ListExcelReports")));
            var representative = SignIn("temsilci");
            var regions = Text(representative.Get("Quataza/Report2/ListExcelReports"));
            Assert.Contains("<option value=\"3\">Marmara Bölgesi</option>", regions);
            Assert.DoesNotContain("Ege Bölgesi", regions);
            // The representative asks without a nodeId and gets node 3's reports.
            Assert.Contains(marmara, representative.Get("Quataza/Report2/GetExcelReportData?reportType=DealerReport").Body);
        }

        [Fact]
        public void AFixedDocumentIsDownloadedAndAMissingOneIsSaidSo()
        {
            var browser = SignIn("bayi");

            // A known fixed document comes back with content. A missing one answers with the
            // message text as its body.
            Assert.True(browser.Get("Quataza/Report2/Download?fileName=primsozlesmesi.xls").Body.Length > 0);
            Assert.Equal("Dosya bulunamadı.", browser.Get("Quataza/Report2/Download?fileName=yok.xls").Body);
        }

        [Fact]
        public void ARepresentativeSeesOnlyItsOwnVisitsAndProjectsWhateverPartyItNames()
        {
            const string visitForm = "Customer.Code=0&SubReseller.Code=0&Project.Code=0&SEventDef.Code=0&Party.Code=0";
            const string projectForm = "Reseller.Code=0&SubReseller.Code=0&Party.Code=0";
            var representative = SignIn("temsilci");

            // With and without PartyId=17 the representative gets only his own visits, so naming
            // another party widens nothing.
            foreach (var form in new[] { visitForm, visitForm + "&PartyId=17" })
            {
                var visits = Text(representative.Post("Quataza/Report2/Visits", form));
                Assert.Contains("Örnek Yapı Market ziyareti", visits);
                Assert.DoesNotContain("Uygulama desteği", visits);
                Assert.DoesNotContain("Deneme İnşaat ziyareti", visits);
            }
            var exported = Text(representative.Post("Quataza/Report2/ExportVisits?reportType=html", visitForm));
            // The export's text is in the server's default encoding: the ASCII cells are compared, the
            // representative's second visit (sub-dealer 601) and none entered by users 13 and 17.
            Assert.Contains("<td>601</td>", exported);
            Assert.DoesNotContain("<td>13</td>", exported);
            Assert.DoesNotContain("<td>17</td>", exported);

            // Naming party 16 still lists only the representative's own projects, and the xls
            // export also leaves the other project out.
            var projects = Text(representative.Post("Quataza/Report2/Projects", projectForm + "&PartyId=16"));
            Assert.Contains("Kadıköy Konutları", projects);
            Assert.DoesNotContain("Alsancak AVM", projects);
            Assert.DoesNotContain("Alsancak AVM", Text(representative.Post("Quataza/Report2/ExportProjects?reportType=xls", projectForm)));

            // The regional manager's are narrowed to his representatives' (ALLOWEDPARTIES).
            var manager = SignIn("bolgemudur");
            // The regional manager sees his representative's visit and project but not the
            // others'.
            var managerVisits = Text(manager.Post("Quataza/Report2/Visits", visitForm));
            Assert.Contains("Örnek Yapı Market ziyareti", managerVisits);
            Assert.DoesNotContain("Uygulama desteği", managerVisits);
            var managerProjects = Text(manager.Post("Quataza/Report2/Projects", projectForm));
            Assert.Contains("Kadıköy Konutları", managerProjects);
            Assert.DoesNotContain("Alsancak AVM", managerProjects);

            // Another user's report is not narrowed to its own rows.
            var admin = SignIn("admin");
            // Admin's reports include the rows the representative and the manager do not see.
            Assert.Contains("Uygulama desteği", Text(admin.Post("Quataza/Report2/Visits", visitForm)));
            Assert.Contains("Alsancak AVM", Text(admin.Post("Quataza/Report2/Projects", projectForm)));

            // The application master's export, as his page, holds his own visits (user 13).
            var master = Text(SignIn("usta").Post("Quataza/Report2/ExportVisits?reportType=html", visitForm));
            // The cells hold user 13's rows and none for 12.
            Assert.Contains("<td>13</td>", master);
            Assert.DoesNotContain("<td>12</td>", master);
        }

        /// <summary>
        /// A mail's text: its base64 body decoded.
        /// </summary>
        private static string Decode(string mail)
        {
            // The pattern finds the first part marked base64. It skips that part's remaining
            // header lines up to the blank line and captures the run of base64 lines that follows.
            var body = Regex.Match(mail, @"Content-Transfer-Encoding: base64\r?\n(?:[^\r\n]+\r?\n)*\r?\n((?:[A-Za-z0-9+/=]+\r?\n)+)", RegexOptions.CultureInvariant);
            // Line breaks are removed before the text is decoded as UTF-8. A mail with no base64
            // part is used as it is.
            var text = body.Success ? Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body.Groups[1].Value, @"\s", ""))) : mail;
            // Entities are decoded as well, so amounts and Turkish letters match plain text.
            return WebUtility.HtmlDecode(text);
        }
    }
}
