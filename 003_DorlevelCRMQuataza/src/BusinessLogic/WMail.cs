/*
 * Builds HTML e-mails from templates embedded in the assembly and sends them with the logged-on
 * account's SMTP settings. SendOrderMail fills the order template with header values, renders one
 * item template per product and inserts the joined rows, then mails the result to the addresses
 * registered for the customer's region. SendPaymentMail fills the payment template and sends it to
 * a recipient taken from application settings. Both read WLogonDetail.Current, so they need a
 * logged-on user context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Net.Mail;
using System.IO;
using System.Web;
using System.Web.Mvc;

using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Types;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Main;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Web;
using Dorlevel.CRM.Web.Controllers;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.CRM.Quataza.Lib;
using Dorlevel.CRM.Quataza.Resource;
using Dorlevel.CRM.Quataza.Web;

namespace Dorlevel.CRM.Quataza.BusinessLogic
{
    public class WMail
    {
        /// <summary>
        /// The resource name is the Dorlevel.CRM.Quataza.Files prefix plus the file name, so a
        /// template must be embedded under that exact name. A missing resource gives a null stream,
        /// and the StreamReader constructor then throws.
        /// </summary>
        private static string ReadAssemblyResourceFile(string fileName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Dorlevel.CRM.Quataza.Files." + fileName))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        public static void SendOrderMail(MOrder model, List<ProductInfo> productList)
        {
            // Placeholders are marker tokens swapped with plain string Replace. Text values are
            // HTML-encoded, dates use dd.MM.yyyy and numbers use the current culture's N format. A
            // missing date goes through GetValueOrDefault and prints as 01.01.0001.
            string text = ReadAssemblyResourceFile("email_order.htm");
            text = text.Replace("@OrderNo@", HttpUtility.HtmlEncode(model.Order.OrderNum));
            text = text.Replace("@OrderDate@", model.Order.OrderDate.GetValueOrDefault().ToString("dd.MM.yyyy"));
            text = text.Replace("@DeliveryDate@", model.Order.DeliveryDate.GetValueOrDefault().ToString("dd.MM.yyyy"));
            text = text.Replace("@CustomerName@", HttpUtility.HtmlEncode(model.Order.Customer.Description));
            text = text.Replace("@DeliveryCustomerName@", HttpUtility.HtmlEncode(model.Order.DeliveryCustomer.Description));
            text = text.Replace("@DeliveryCondition@", LangTranslator.CrmLangTranslate(model.OrderExt.DeliveryCondition.GetValueOrDefault()));
            text = text.Replace("@IsContinueWork@", model.OrderExt.IsContinueWorkDisplay);
            text = text.Replace("@IsCompleteDelivery@", model.OrderExt.IsCompleteDeliveryDisplay);
            text = text.Replace("@IsEtic@", model.OrderExt.IsEticDisplay);
            text = text.Replace("@IsReserve@", model.OrderExt.IsReserveDisplay);
            text = text.Replace("@OrderNote@", HttpUtility.HtmlEncode(model.OrderExt.OrderNote));
            text = text.Replace("@AdditionalAddress@", HttpUtility.HtmlEncode(model.OrderExt.AdditionalAddress));
            text = text.Replace("@GrossTotal@", model.OrderExt.GrossTotal.ToString("N"));
            text = text.Replace("@RowDiscount@", model.OrderExt.DiscountTotal.ToString("N"));
            text = text.Replace("@Subtotal@", model.OrderExt.Subtotal.ToString("N"));
            text = text.Replace("@VatTotal@", model.OrderExt.VatTotal.ToString("N"));
            text = text.Replace("@ShippingTotal@", model.OrderExt.ShippingTotal.GetValueOrDefault().ToString("N"));
            text = text.Replace("@GeneralTotal@", model.OrderExt.GeneralTotal.ToString("N"));
            text = text.Replace("@TotalWeigth@", model.OrderExt.WeightTotal.GetValueOrDefault().ToString("N"));

            // The header placeholders are filled before the item rows are inserted, so item data
            // such as product descriptions is never scanned for header tokens.
            string template = ReadAssemblyResourceFile("email_order_item.htm");
            string productTable = "";
            foreach (var item in productList)
            {
                string str = template;
                str = str.Replace("@Sequence@", item.Sequence.ToString());
                str = str.Replace("@ProductCode@", HttpUtility.HtmlEncode(item.ProductCode));
                str = str.Replace("@ProductName@", HttpUtility.HtmlEncode(item.ProductName));
                str = str.Replace("@Quantity@", item.Quantity.ToString("N"));
                str = str.Replace("@Discount1@", item.Discount1.ToString("N"));
                // ZD64 and ZD66 have their own columns, so they are subtracted from Discount2
                // here: Discount2 10, ZD64 3 and ZD66 2 show 5, formatted with N, in the Discount2
                // column.
                str = str.Replace("@Discount2@", (item.Discount2 - item.ZD64 - item.ZD66).ToString("N"));
                str = str.Replace("@ZD64@", item.ZD64.ToString("N"));
                str = str.Replace("@ZD66@", item.ZD66.ToString("N"));
                str = str.Replace("@Discount3@", item.Discount3.ToString("N"));
                str = str.Replace("@IsFixedTerm@", item.IsFixedTermDisplay);
                str = str.Replace("@DueDay@", item.DueDay.GetValueOrDefault().ToString());
                // The due date is shown only for fixed-term items and other rows leave the cell
                // empty, while DueDay prints 0 when unset.
                str = str.Replace("@DueDate@", item.IsFixedTerm == YesNo.Yes ? item.DueDate.GetValueOrDefault().ToString("dd.MM.yyyy") : "");
                str = str.Replace("@ZD6A@", item.ZD6ADisplay);
                str = str.Replace("@ExtraDueDay@", item.ExtraDueDay.ToString());
                str = str.Replace("@IsColor@", item.IsColorDisplay);
                str = str.Replace("@PartyNo@", HttpUtility.HtmlEncode(item.PartyNo));
                // An unassigned production date leaves the cell empty instead of printing the
                // minimum date.
                str = str.Replace("@ProductionDate@", item.ProductionDate.Assigned() ? item.ProductionDate.GetValueOrDefault().ToString("dd.MM.yyyy") : "");
                str = str.Replace("@Description@", HttpUtility.HtmlEncode(item.Description));
                str = str.Replace("@Weight@", item.UnitWeight.ToString("N"));
                str = str.Replace("@UnitPrice@", item.UnitPrice.ToString("N"));
                str = str.Replace("@NetPrice@", item.NetPrice.ToString("N"));
                str = str.Replace("@TotalPrice@", item.TotalPrice.ToString("N"));
                productTable += str;
            }
            // With an empty product list the marker is replaced by an empty string, so the mail
            // goes out with no item rows.
            text = text.Replace("@itemListHtml@", productTable);

            // Any exception from the region lookup, the address query or sending is caught and not
            // rethrown, so SendOrderMail does not fail on delivery problems. Exceptions from
            // reading the templates above are not caught.
            try
            {
                string regionCode = WCustomerDAO.GetRegionCode(model.Order.CustomerId.GetValueOrDefault());
                IList<BELRORA_EmailEntity> emailList = WCustomerDAO.GetEmailAddressListByRegionCode(regionCode);
                string bcc = WLogonDetail.Current.Account.EmailForMailBox;
                // The region addresses form the cc list, and the account mailbox is passed as the
                // first address argument.
                string[] cc = (from x in emailList
                               select x.Email).ToArray();
                // Mail is sent only when the region has at least one address; otherwise nothing
                // happens.
                if (emailList.Assigned() && emailList.Count > 0)
                {
                    // The subject carries the order number and region code, plus an extra suffix
                    // when the order is marked as reserved.
                    string subject = "Yeni Sipariş | SAS No: " + model.Order.OrderNum + " - Bölge: " + regionCode + (model.OrderExt.IsReserve.GetValueOrDefault() == YesNo.Yes ? " | Rezervedir" : "");
                    // Host, port, user and SSL flag come from the logged-on account, and the
                    // stored SMTP password is passed through CRMSecurity.GetAes before use. A null
                    // port becomes 0 and a null SSL flag becomes false, and the client is disposed
                    // after sending.
                    using (var mailClient = WSmtpClient.New(WLogonDetail.Current.Account.SmtpHost, WLogonDetail.Current.Account.SmtpPort.GetValueOrDefault(), WLogonDetail.Current.Account.SmtpUser, CRMSecurity.GetAes(WLogonDetail.Current.Account.SmtpPass, false), WLogonDetail.Current.Account.SmtpSsl.GetValueOrDefault()))
                    {
                        mailClient.Send(bcc, cc, subject, text, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        public static void SendPaymentMail(string customerName, string bankName, string bankOrderNo, DateTime operationDate, string cardNo, string cardOwner, int installment, double totalAmount)
        {
            string text = ReadAssemblyResourceFile("email_payment.htm");
            // Each text field is replaced only when assigned, so an empty value leaves its
            // placeholder token visible in the sent mail.
            if (customerName.Assigned())
            {
                text = text.Replace("@CustomerName@", HttpUtility.HtmlEncode(customerName));
            }
            if (bankName.Assigned())
            {
                text = text.Replace("@BankName@", HttpUtility.HtmlEncode(bankName));
            }
            if (bankOrderNo.Assigned())
            {
                text = text.Replace("@BankOrderNo@", HttpUtility.HtmlEncode(bankOrderNo));
            }
            if (operationDate.Assigned())
            {
                text = text.Replace("@OperationDate@", operationDate.ToString("dd.MM.yyyy HH.mm.ss"));
            }
            if (cardNo.Assigned())
            {
                text = text.Replace("@CardNo@", HttpUtility.HtmlEncode(cardNo));
            }
            if (cardOwner.Assigned())
            {
                text = text.Replace("@CardOwner@", HttpUtility.HtmlEncode(cardOwner));
            }
            // Installment and amount are always filled. The amount is N-formatted with a fixed TL
            // suffix, so 1500 becomes 1,500.00 TL under an en-US culture.
            text = text.Replace("@Installment@", installment.ToString());
            text = text.Replace("@TotalAmount@", totalAmount.ToString("N") + " TL");
            if (WLogonDetail.Current.Name.Assigned())
            {
                text = text.Replace("@OperationUser@", HttpUtility.HtmlEncode(WLogonDetail.Current.Name));
            }

            // The sender is the account mailbox. The recipient comes from an application setting,
            // and a fixed address is used when that setting is empty.
            string from = WLogonDetail.Current.Account.EmailForMailBox;
            string to = NAppSettings.ReadSetting("crm.customization.quataza.email_payment", "");
            if (to.NotAssigned())
            {
                to = "payments@company.example";
            }
            // Unlike the order mail, nothing is caught here, so SMTP failures reach the caller.
            using (var mailClient = WSmtpClient.New(WLogonDetail.Current.Account.SmtpHost, WLogonDetail.Current.Account.SmtpPort.GetValueOrDefault(), WLogonDetail.Current.Account.SmtpUser, CRMSecurity.GetAes(WLogonDetail.Current.Account.SmtpPass, false), WLogonDetail.Current.Account.SmtpSsl.GetValueOrDefault()))
            {
                mailClient.Send(from, to, "Kredi Kartı ile Ödeme Yapıldı", text);
            }
        }
    }
}
