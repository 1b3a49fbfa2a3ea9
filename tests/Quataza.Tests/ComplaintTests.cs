/*
 * Drives the complaint, destruction, return and document pages as the dealer user bayi and the
 * product manager user urun, and reads the results back from the database and from the mails
 * MailServer captured. FileComplaint is the shared setup: it posts a complaint whose random
 * address is its mark and returns the id found by that address. Quality-software results are
 * written straight into BELRORA_COMPLAINT, and the decision callback SetStatusOfComplaint is then
 * called as a page. MaxId and the mail count taken before a step serve as baselines, so only rows
 * and mails created after them are checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Customer complaints, the destruction and return requests they raise, their documents and Excel forms
    /// (the v2 pages), with the users and products 401-403 of example-data.sql.
    /// </summary>
    public class ComplaintTests
    {
        /// <summary>
        /// Asserts the 302 of the log-on post, so a failed sign-in stops the test here rather than
        /// in a later page.
        /// </summary>
        private static Portal.Browser SignIn(string userName)
        {
            var browser = new Portal.Browser();
            Assert.Equal(302, browser.Post("Quataza/Account/LogOn", "UserName=" + userName + "&Password=Quataza1&RememberMe=false").Status);
            return browser;
        }

        /// <summary>
        /// Takes names and values in alternating order and URL-encodes each, so Form("a", "x y")
        /// gives "a=x+y"; an odd count throws at pairs[i + 1].
        /// </summary>
        private static string Form(params string[] pairs)
        {
            var fields = new List<string>();
            for (int i = 0; i < pairs.Length; i += 2)
                fields.Add(HttpUtility.UrlEncode(pairs[i]) + "=" + HttpUtility.UrlEncode(pairs[i + 1]));
            return string.Join("&", fields);
        }

        /// <summary>
        /// The new-complaint form of v2 as the dealer fills it, the address being the complaint's mark.
        /// </summary>
        private static string ComplaintForm(string address, string productCode)
        {
            // The product code fills both Product.Code and ProductId, so passing "" leaves the
            // complaint without a product, as the refusal test needs.
            return Form("BELRORA_Complaint.PartyId", "11", "BELRORA_Complaint.ProductManagerId", "19", "BELRORA_Complaint.Customer.Code", "2", "BELRORA_Complaint.CustomerId", "2",
                "BELRORA_CompProd.Product.Code", productCode, "BELRORA_CompProd.ProductId", productCode,
                "BELRORA_Complaint.Address", address, "BELRORA_CompProd.ApplicationDate", "01.12.2026",
                "BELRORA_CompProd.ApplicationArea", "Banyo", "BELRORA_CompProd.RemainedAmount", "3", "BELRORA_CompProd.Color", "Beyaz",
                "BELRORA_Complaint.SiteObservation", "Derzlerde çatlak", "BELRORA_Complaint.ApplicationSurface", "Seramik",
                "BELRORA_Complaint.GroundPreparation", "Astar", "BELRORA_Complaint.Application", "Mala",
                "BELRORA_Complaint.ProductComplaint", "Çatlama");
        }

        private static int FileComplaint(string address)
        {
            // The complaint is saved only when its mails are sent.
            GC.KeepAlive(MailServer.Mails);
            // StatusByte=1 is appended to the shared form, and the filed complaint's STATUS then
            // reads back as 1.
            var reply = SignIn("bayi").Post("Quataza/CustomerComplaint2/NewComplaint", ComplaintForm(address, "401") + "&BELRORA_Complaint.StatusByte=1");
            Assert.Equal("/Quataza/CustomerComplaint2", reply.Location);
            // Single() needs exactly one row with this address, which the GUID in every caller's
            // address provides.
            return int.Parse(Portal.Current.Rows("select COMPLAINTID from BELRORA_COMPLAINT where ADDRESS = :p0", address).Single()[0]);
        }

        /// <summary>
        /// Throws unless exactly one complaint has the id, so a deleted or duplicated row fails the
        /// test.
        /// </summary>
        private static string Status(int complaintId)
        {
            return Portal.Current.Rows("select STATUS from BELRORA_COMPLAINT where COMPLAINTID = :p0", complaintId).Single()[0];
        }

        /// <summary>
        /// coalesce makes an empty table give 0, so the result can always be a baseline for
        /// "greater than" queries on new rows.
        /// </summary>
        private static int MaxId(string table, string column)
        {
            var rows = Portal.Current.Rows("select coalesce(max(" + column + "), 0) from " + table);
            return int.Parse(Convert.ToString(rows[0][0]));
        }

        /// <summary>
        /// Only mails after the first `from` are searched, and all recipients must appear on the
        /// same To: line of one mail. The lock keeps the list from changing while the mail server
        /// adds to it.
        /// </summary>
        private static bool MailSentTo(int from, params string[] recipients)
        {
            lock (MailServer.Mails)
            {
                return MailServer.Mails.Skip(from).Any(mail => mail.Split('\n').Any(line =>
                    line.StartsWith("To:") && recipients.All(line.Contains)));
            }
        }

        /// <summary>
        /// Reads the reply bytes as an old-format Excel workbook (HSSF) and takes the sheet named
        /// Sheet1; a non-200 reply fails before parsing.
        /// </summary>
        private static ISheet Sheet(Portal.Reply reply)
        {
            Assert.Equal(200, reply.Status);
            return new HSSFWorkbook(new MemoryStream(reply.Bytes)).GetSheet("Sheet1");
        }

        /// <summary>
        /// Row and cell indexes start at 0, so Cell(sheet, 11, 1) is the twelfth row's second cell;
        /// the cell must hold text, or StringCellValue throws.
        /// </summary>
        private static string Cell(ISheet sheet, int row, int cell)
        {
            return sheet.GetRow(row).GetCell(cell).StringCellValue;
        }

        [Fact]
        public void ADealersComplaintIsMailedAndTheQualitySoftwaresReturnDecisionRaisesAReturnRequest()
        {
            // Mails already captured are skipped by MailSentTo, so only this complaint's mails
            // count.
            int mails = MailServer.Mails.Count;
            string address = "Şikayet " + Guid.NewGuid().ToString("N");
            // Adds a CC entry for party 11, the party the complaint form posts, using max + 1 as
            // the next id, so the complaint's mails should carry that Cc.
            Portal.Current.Execute("insert into CCMAIL (CCMAILID, PARTYID, OBJECTTYPE, CCMAILS) select coalesce(max(CCMAILID), 0) + 1, 11, 2, 'kalite@company.example;' from CCMAIL");
            int complaintId = FileComplaint(address);

            Assert.Equal("1", Status(complaintId));
            Assert.Equal(new[] { "401", "Banyo" }, Portal.Current.Rows("select PRODUCTID, APPLICATIONAREA from BELRORA_COMPLAINTPRODUCT where COMPLAINTID = :p0", complaintId).Single());
            // The dealer, the product manager and marketing must all be recipients on one To: line
            // of a new mail.
            Assert.True(MailSentTo(mails, "bayi@dealer.example", "urun@company.example", "pazarlama@company.example"));
            lock (MailServer.Mails)
                Assert.Contains(MailServer.Mails.Skip(mails), mail => mail.Contains("Cc: kalite@company.example"));

            var productManager = SignIn("urun");
            // The trailing comma keeps a complaint such as 12 from matching inside 123.
            Assert.Contains("\"ComplaintId\":" + complaintId + ",", productManager.Get("Quataza/CustomerComplaint2/_GetComplaints?page=1&size=100").Body);

            // The quality software records its result, then calls back with its decision.
            int lastReturn = MaxId("BELRORA_PRODUCTRETURN", "CODE");
            Portal.Current.Execute("update BELRORA_COMPLAINT set RESULT = 4 where COMPLAINTID = :p0", complaintId);
            // A new baseline, so the mail check below sees only the callback's mails.
            mails = MailServer.Mails.Count;
            var callback = productManager.Get("Quataza/CustomerComplaint2/SetStatusOfComplaint?complaintId=" + complaintId + "&decision=" + HttpUtility.UrlEncode("İade alınacak"));

            Assert.Equal(200, callback.Status);
            Assert.Equal(new[] { "3", "İade alınacak" }, Portal.Current.Rows("select STATUS, DECISION from BELRORA_COMPLAINT where COMPLAINTID = :p0", complaintId).Single());
            // Return lines are joined on the return's CODE, and only returns with a CODE above the
            // baseline are read.
            var returned = Portal.Current.Rows("select r.RESELLERCUSTOMERID, r.STATUS, p.PRODUCTID from BELRORA_PRODUCTRETURN r join BELRORA_PRODUCTRETURNPRODUCT p on p.PRODUCTRETURNID = r.CODE where r.CODE > :p0", lastReturn);
            // Single() means the callback raised exactly one return, with one product line, for
            // the complaint's customer 2 and product 401.
            Assert.Equal(new[] { "2", "1", "401" }, returned.Single());
            Assert.True(MailSentTo(mails, "urun@company.example"));
        }

        [Fact]
        public void DestructionAndReturnRequestsAreSavedAndTheirExcelFormsHoldTheirValues()
        {
            var dealer = SignIn("bayi");
            string location = "Depo " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The location carries a random mark, so the new destruction row can be found by it.
            var reply = dealer.Post("Quataza/ProductExtermination2/NewProductExtermination", Form("Product.Code", "403", "ProductId", "403",
                "ExterminationQuantity", "12", "ExterminationReasonByte", "2", "ExterminationType", "Yakma",
                "ExterminationLocation", location, "ExterminationDate", "20.12.2026 10:00:00"));
            Assert.Equal("/Quataza/ProductExtermination2", reply.Location);
            var destruction = Portal.Current.Rows("select EXTERMINATIONID, PRODUCTID, EXTERMINATIONQUANTITY, EXTERMINATIONREASON, STATUS from BELRORA_PRODUCTEXTERMINATION where EXTERMINATIONLOCATION = :p0", location).Single();
            // destruction[0] is the new id; the rest must equal the posted product, quantity and
            // reason, with STATUS 1.
            Assert.Equal(new[] { "403", "12", "2", "1" }, destruction.Skip(1).ToArray());

            var form = Sheet(dealer.Get("Quataza/ProductExtermination2/DownloadProductExterminationExcel?id=" + destruction[0]));
            // The form places the posted type, location and date in rows 17 to 19, and the product
            // name and "12 KOVA" quantity in row 26.
            Assert.Equal("X", Cell(form, 11, 1));
            Assert.Equal("Yakma", Cell(form, 17, 4));
            Assert.Equal(location, Cell(form, 18, 4));
            Assert.Equal("20.12.2026 10:00:00", Cell(form, 19, 4));
            Assert.Equal("Su Yalıtım Harcı 20 kg", Cell(form, 26, 3));
            Assert.Equal("12 KOVA", Cell(form, 26, 5));

            // The return's product lines wait in the session until the request is saved.
            dealer.Get("Quataza/ProductReturn2/NewProductReturn");
            // Both lines are posted from the same browser, whose cookies keep them in the session
            // the later save reads.
            dealer.Post("Quataza/ProductReturn2/SaveProductDetail", Form("ProductId", "401", "Product.Code", "401", "Quantity", "10",
                "ColorPackage", "Gri / torba", "ProductionDate", "05.11.2026", "ParcelNo", "P-1001"));
            dealer.Post("Quataza/ProductReturn2/SaveProductDetail", Form("ProductId", "402", "Product.Code", "402", "Quantity", "6",
                "ColorPackage", "Beyaz / torba", "ProductionDate", "07.11.2026", "ParcelNo", "P-2002"));
            string contact = "Hasan " + Guid.NewGuid().ToString("N").Substring(0, 8);
            reply = dealer.Post("Quataza/ProductReturn2/NewProductReturn", Form("ProductReturn.ResellerCustomerId", "2",
                "ProductReturn.ResellerCustomer.Code", "2", "ProductReturn.ContactPerson", contact, "ProductReturn.Telephone", "05321112233",
                "ProductReturn.Address", "Kadıköy", "ProductReturn.Explanation", "Nem almış torbalar"));
            Assert.Equal("/Quataza/ProductReturn2", reply.Location);
            string returnId = Portal.Current.Rows("select CODE from BELRORA_PRODUCTRETURN where CONTACTPERSON = :p0", contact).Single()[0];
            // order by PRODUCTID fixes the order of the two lines, so the arrays compare as
            // posted.
            Assert.Equal(new[] { new[] { "401", "10", "P-1001" }, new[] { "402", "6", "P-2002" } },
                Portal.Current.Rows("select PRODUCTID, QUANTITY, PARCELNO from BELRORA_PRODUCTRETURNPRODUCT where PRODUCTRETURNID = :p0 order by PRODUCTID", int.Parse(returnId)));

            form = Sheet(dealer.Get("Quataza/ProductReturn2/DownloadProductReturnExcel?id=" + returnId));
            Assert.Equal("BAYİ ADI : Örnek Yapı Market", Cell(form, 4, 0));
            Assert.Equal("AÇIKLAMA : Nem almış torbalar", Cell(form, 6, 0));
            Assert.Equal("Seramik Yapıştırıcı 25 kg", Cell(form, 16, 0));
            Assert.Equal("05.11.2026", Cell(form, 16, 6));
            Assert.Equal("Derz Dolgu Beyaz 5 kg", Cell(form, 17, 0));
            Assert.Equal("P-2002", Cell(form, 17, 8));

            // The v1 list deletes a return through its form, not through a link.
            Assert.Equal(404, dealer.Get("Quataza/ProductReturn/DeleteProductReturn?returnId=" + returnId).Status);
            // The token comes from the v1 list page of the same session, so the POST passes the
            // anti-forgery check that a plain link would lack.
            Assert.Equal(302, dealer.Post("Quataza/ProductReturn/DeleteProductReturn?returnId=" + returnId, Portal.Token(dealer.Get("Quataza/ProductReturn").Body)).Status);
            Assert.Empty(Portal.Current.Rows("select 1 from BELRORA_PRODUCTRETURN where CODE = :p0", int.Parse(returnId)));
        }

        [Fact]
        public void AComplaintsDocumentIsStoredReadBackAndDeleted()
        {
            int complaintId = FileComplaint("Doküman " + Guid.NewGuid().ToString("N"));
            var dealer = SignIn("bayi");

            // Posts the Description field and one text file under the input name "file" as
            // multipart form data.
            var reply = dealer.PostFile("Quataza/ComplaintDocument/AddDocument?matchId=" + complaintId,
                new Dictionary<string, string> { { "Description", "Şantiye fotoğrafı" } }, "foto.txt", "Derzlerde çatlak var");
            Assert.Equal("/Quataza/ComplaintDocument/List?matchId=" + complaintId, reply.Location);
            // The same :p0 is matched against both the map's OBJECTID and the complaint link's ID,
            // so the one row found is the document tied to this complaint. Index 1 is the path of
            // the stored file on disk.
            var document = Portal.Current.Rows("select d.DOCUMENTID, d.FILEPATH, d.DESCRIPTION, m.OBJECTTYPE from DOCUMENT d join DOCUMENTMAP m on m.DOCUMENTID = d.DOCUMENTID join BELRORA_COMPLAINTDOCUMENT c on c.DOCUMENTID = d.DOCUMENTID where m.OBJECTID = :p0 and c.ID = :p0", complaintId).Single();
            Assert.Equal("Şantiye fotoğrafı", document[2]);
            Assert.Equal("Derzlerde çatlak var", File.ReadAllText(document[1]));
            Assert.Contains("foto.txt", dealer.Get("Quataza/ComplaintDocument/List?matchId=" + complaintId).Body);
            Assert.Equal("Derzlerde çatlak var", dealer.Get("Quataza/ComplaintDocument/ViewDocument?documentId=" + document[0]).Body);

            // After the delete, the document row, the complaint's link row and the file on disk
            // must all be gone.
            dealer.Post("Quataza/ComplaintDocument/DeleteDocument?matchId=" + complaintId + "&documentId=" + document[0], "");
            Assert.Empty(Portal.Current.Rows("select DOCUMENTID from DOCUMENT where DOCUMENTID = :p0", int.Parse(document[0])));
            Assert.Empty(Portal.Current.Rows("select ID from BELRORA_COMPLAINTDOCUMENT where ID = :p0", complaintId));
            Assert.False(File.Exists(document[1]));
        }

        [Fact]
        public void AComplaintWithoutAProductIsRefusedAndNotSaved()
        {
            string address = "Ürünsüz " + Guid.NewGuid().ToString("N");
            // The product code is "", so the form comes back with its message and no row holds the
            // address.
            var reply = SignIn("bayi").Post("Quataza/CustomerComplaint2/NewComplaint", ComplaintForm(address, "") + "&BELRORA_Complaint.StatusByte=1");

            Assert.Contains("Lütfen ürün seçiniz.", reply.Body);
            Assert.Empty(Portal.Current.Rows("select COMPLAINTID from BELRORA_COMPLAINT where ADDRESS = :p0", address));

            // The form's empty choice of product manager posts -1, which is refused with its message; a picked customer
            // fills its phone and address.
            var page = SignIn("bayi").Get("Quataza/CustomerComplaint2/NewComplaint").Body;
            Assert.Contains("<option value=\"-1\"", page);
            Assert.Contains("/Quataza/CustomerComplaint2/SetCustomerInformation?customerId=", page);
            // Form leaves dots unencoded, so the encoded pair still contains
            // "ProductManagerId=19", and Replace changes it to -1.
            Assert.Contains("Lütfen ürün yöneticisini seçiniz.", SignIn("bayi").Post("Quataza/CustomerComplaint2/NewComplaint", ComplaintForm(address, "401").Replace("ProductManagerId=19", "ProductManagerId=-1")).Body);
        }

        [Fact]
        public void TheQualitySoftwaresResultDecidesWhetherTheComplaintIsRejectedOrEndsInADestruction()
        {
            // Both complaints start at STATUS 1; the RESULT written next decides what the callback
            // does with each.
            int noProblem = FileComplaint("Sorunsuz " + Guid.NewGuid().ToString("N"));
            int problem = FileComplaint("İmha " + Guid.NewGuid().ToString("N"));
            Portal.Current.Execute("update BELRORA_COMPLAINT set RESULT = 2 where COMPLAINTID = :p0", noProblem);
            Portal.Current.Execute("update BELRORA_COMPLAINT set RESULT = 3 where COMPLAINTID = :p0", problem);
            var productManager = SignIn("urun");
            // The highest destruction id before the callbacks; an unchanged maximum later means no
            // destruction was created.
            int lastDestruction = MaxId("BELRORA_PRODUCTEXTERMINATION", "EXTERMINATIONID");

            productManager.Get("Quataza/CustomerComplaint2/SetStatusOfComplaint?complaintId=" + noProblem + "&decision=Sorun+yok");
            Assert.Equal("4", Status(noProblem));
            Assert.Equal(lastDestruction, MaxId("BELRORA_PRODUCTEXTERMINATION", "EXTERMINATIONID"));
            // An empty body means no product result is shown for the complaint ending in status 4.
            Assert.Equal("", productManager.Get("Quataza/CustomerComplaint2/ProductResultOfComplaint?compId=" + noProblem).Body);

            productManager.Get("Quataza/CustomerComplaint2/SetStatusOfComplaint?complaintId=" + problem + "&decision=İmha");
            Assert.Equal("3", Status(problem));
            // Exactly one destruction follows the callback, for the complaint's customer 2 and
            // product 401, with STATUS 1.
            Assert.Equal(new[] { "2", "401", "1" }, Portal.Current.Rows("select CUSTOMERID, PRODUCTID, STATUS from BELRORA_PRODUCTEXTERMINATION where EXTERMINATIONID > :p0", lastDestruction).Single());

            Assert.Equal("Üründe Sorun Var - İmha Edilecek", productManager.Get("Quataza/CustomerComplaint2/ProductResultOfComplaint?compId=" + problem).Body);
            Assert.Equal(new[] { "401" }, Portal.Current.Rows("select PRODUCTID from BELRORA_PRODUCTEXTERMINATION where COMPLAINTID = :p0", problem).Single());
        }

        [Fact]
        public void TheProductManagerSendsClosesAndRejectsComplaintsOneByOneAndInBulk()
        {
            string address = "Durum " + Guid.NewGuid().ToString("N");
            int complaintId = FileComplaint(address);
            var productManager = SignIn("urun");
            // Status(complaintId) is read on each call, so every edit posts the status the
            // complaint has at that moment together with the chosen mode.
            Func<string, string> edit = mode => productManager.Post("Quataza/CustomerComplaint2/EditComplaint",
                ComplaintForm(address, "401") + "&" + Form("BELRORA_Complaint.ComplaintId", complaintId.ToString(), "BELRORA_CompProd.ComplaintId",
                complaintId.ToString(), "BELRORA_Complaint.InsertUserId", "11", "BELRORA_Complaint.StatusByte", Status(complaintId), "mode", mode)).Location;

            // toQualitySW sets STATUS 2, close sets 5 and reject sets 4.
            Assert.Equal("/Quataza/CustomerComplaint2", edit("toQualitySW"));
            Assert.Equal("2", Status(complaintId));
            edit("close");
            Assert.Equal("5", Status(complaintId));
            edit("reject");
            Assert.Equal("4", Status(complaintId));
            // An empty mode saves the form but leaves the status at 4.
            edit("");
            Assert.Equal("4", Status(complaintId));

            int first = FileComplaint("Toplu " + Guid.NewGuid().ToString("N"));
            int second = FileComplaint("Toplu " + Guid.NewGuid().ToString("N"));
            // idList is a comma-separated list of ids; approving moves both complaints to STATUS
            // 2.
            productManager.Post("Quataza/CustomerComplaint2/ApproveComplaints", "idList=" + first + "," + second);
            Assert.Equal(new[] { "2", "2" }, new[] { Status(first), Status(second) });
            // Only the listed second complaint changes, to 4; the first stays at 2.
            productManager.Post("Quataza/CustomerComplaint2/RejectComplaints", "idList=" + second);
            Assert.Equal(new[] { "2", "4" }, new[] { Status(first), Status(second) });
        }
    }
}
