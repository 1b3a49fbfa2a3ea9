/*
 * Drives the contact list pages as a signed-in user and checks the stored CONTACTLIST,
 * BELRORA_CONTACTLISTEXT and CONTACTLISTITEM rows by SQL after each create, edit and delete.
 */
using System;
using System.Linq;
using Xunit;

namespace Quataza.Tests
{
    /// <summary>
    /// Call and mail lists (Home2) built from the ERP's customers of a sales office and, when chosen, a customer group;
    /// customers 500-502 of the example data: 500 (office 1010, group 01), 501 (1010, 02), 502 (1020, 01).
    /// </summary>
    public class ContactListTests
    {
        /// <summary>
        /// Posts the logon form and answers the same browser, so later requests are made by that
        /// signed-in user.
        /// </summary>
        private static Portal.Browser SignIn(string userName)
        {
            var browser = new Portal.Browser();
            browser.Post("Quataza/Account/LogOn", "UserName=" + userName + "&Password=Quataza1&RememberMe=false");
            return browser;
        }

        /// <summary>
        /// Answers the customer ids of a list's items in ascending order; the list id is passed as
        /// an int parameter.
        /// </summary>
        private static string[] Customers(string listId)
        {
            return Portal.Current.Rows("select CUSTOMERID from CONTACTLISTITEM where LISTID = :p0 order by CUSTOMERID", int.Parse(listId)).Select(r => r[0]).ToArray();
        }

        [Fact]
        public void AListIsBuiltFromItsFiltersRebuiltWhenEditedAndDeleted()
        {
            var rep = SignIn("temsilci");
            var name = "Liste " + Guid.NewGuid().ToString("N").Substring(0, 8);

            var reply = rep.Post("Quataza/Home2/NewContactList", "ContactList.ListId=0&ContactList.Name=" + Uri.EscapeDataString(name)
                + "&ContactListExt.SaleOfficeId=1010&ContactListExt.CustomerGroupId=01");
            Assert.Contains("$net.jgrid(\"ContactLists\").load()", reply.Body);
            var list = Portal.Current.Rows("select l.LISTID, l.OWNERID, e.SALEOFFICEID, e.CUSTOMERGROUPID from CONTACTLIST l join BELRORA_CONTACTLISTEXT e on e.LISTID = l.LISTID where l.NAME = :p0", name).Single();
            // Skips LISTID and expects owner 12, office 1010 and group 01 as posted.
            Assert.Equal(new[] { "12", "1010", "01" }, list.Skip(1));
            // Only customer 500 has office 1010 and group 01: 501 is in group 02 and 502 is in
            // office 1020.
            Assert.Equal(new[] { "500" }, Customers(list[0]));
            Assert.Equal(new[] { "Marmara Yapı Market", "02165000000", "marmara@dealer.example" },
                Portal.Current.Rows("select DESCRIPTION, PHONE1, EMAIL from CONTACTLISTITEM where LISTID = :p0", int.Parse(list[0])).Single());

            // An empty group clears that filter, so the rebuilt list holds both customers of
            // office 1010, 500 and 501.
            rep.Post("Quataza/Home2/EditContactList", "ContactList.ListId=" + list[0] + "&ContactList.OwnerId=12&ContactListExt.ListId=" + list[0]
                + "&ContactList.Name=" + Uri.EscapeDataString(name) + "&ContactListExt.SaleOfficeId=1010&ContactListExt.CustomerGroupId=");
            Assert.Equal(new[] { "500", "501" }, Customers(list[0]));

            // mode=delete removes the list and, as the next asserts check, its items.
            rep.Post("Quataza/Home2/EditContactList", "ContactList.ListId=" + list[0] + "&ContactListExt.ListId=" + list[0] + "&mode=delete");
            Assert.Empty(Portal.Current.Rows("select 1 from CONTACTLIST where LISTID = :p0", int.Parse(list[0])));
            Assert.Empty(Customers(list[0]));
        }

        [Fact]
        public void AListWithoutSalesOfficeIsNotSaved()
        {
            var name = "Burosuz " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // An empty SaleOfficeId is refused with the required-field message, and no row with
            // that name is written.
            var reply = SignIn("temsilci").Post("Quataza/Home2/NewContactList", "ContactList.ListId=0&ContactList.Name=" + name + "&ContactListExt.SaleOfficeId=&ContactListExt.CustomerGroupId=01");
            Assert.Contains("Satış Bürosu zorunludur.", reply.Body);
            Assert.Empty(Portal.Current.Rows("select 1 from CONTACTLIST where NAME = :p0", name));
        }
    }
}
