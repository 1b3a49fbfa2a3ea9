/*
 * Shows, exports and serves customer company and delivery address data for the logged-in CRM user.
 * Every action picks the customer the same way: a user whose WLogonDetail.IsResponsible is false
 * is limited to their own WLogonDetail.CustomerId, while a responsible user works on the customer
 * id sent in the request. That id goes through WCustomerDAO.GetExternalRef, and the result is
 * passed to WCompanyDAO for addresses or export rows. The export renders a DataGrid to HTML and
 * sends it as an .xls download.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using Dorlevel.CRM.Main.Controls;
using Dorlevel.CRM.Main.Form;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.CRM.Quataza.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class Company2Controller : CRM2Controller
    {
        /// <summary>
        /// A non-responsible user gets a model filled with their own customer id and lookup entity;
        /// anyone else gets an empty model so a customer can be chosen.
        /// </summary>
        public ActionResult Index()
        {

            if (WLogonDetail.IsResponsible == false)
            {
                var companyDAO = new WCompanyDAO();

                var compData = companyDAO.GetCustomerDeliveryAddress(WCustomerDAO.GetExternalRef(Convert.ToInt32(WLogonDetail.CustomerId)));

                RICompany gm = new RICompany();
                gm.CustomerId = WLogonDetail.CustomerId;
                gm.Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault());



                return NView("CompanyInformation", gm);
            }

            return NView("CompanyInformation", new RICompany());
            
        }

        [HttpPost]
        public ActionResult CompanyInformation(RICompany model, Boolean showCompanyInfo = false)
        {
            var deliveryAddressList = new List<WCompanyDAO.CustomerDeliveryAddress>();

            var urunManager = new WCompanyDAO();

            // Users on a non-external node must pick a customer. An id of null or 0 adds a
            // validation error and redisplays the form without loading any data.
            if (WLogonDetail.Current.Node.IsExternal.Value==false)
            {
                if (model.CustomerId.GetValueOrDefault() == 0)
                {
                    var lCartKodu = "Cari Kodu : Bu sahanın değeri boş geçilemez.";
                    ModelValidation.AddError(lCartKodu);

                    return NView(model);
                }
            }

            
            if (showCompanyInfo)
            {
                ViewBag.Title = "Şirket Bilgilerim";
            }
            else
            {
                ViewBag.Title = "Teslim Adres Bilgilerim";

            }


            ViewBag.CompanyData = urunManager.GetCompanyData(model, showCompanyInfo);


            // A responsible user uses the posted model's customer, while any other user uses their
            // own. Convert.ToInt32 turns a null nullable id into 0.
            if (WLogonDetail.IsResponsible == false)
            {
                var companyDAO = new WCompanyDAO();

                var compData = companyDAO.GetCustomerDeliveryAddress(WCustomerDAO.GetExternalRef(Convert.ToInt32(WLogonDetail.CustomerId)));


            }
            else
            {
                var companyDAO = new WCompanyDAO();
                var compData = companyDAO.GetCustomerDeliveryAddress(WCustomerDAO.GetExternalRef(Convert.ToInt32(model.CustomerId)));
            }


            return NView(model);
        }

        /// <summary>
        /// Returns the selected customer's delivery addresses as JSON for client-side calls.
        /// customerId is used only when the user is responsible.
        /// </summary>
        public ActionResult GetDeliveryAdresses(int? customerId)
        {
            var result = new List<WCompanyDAO.CustomerDeliveryAddress>();

            if (WLogonDetail.IsResponsible == false)
            {
                var companyDAO = new WCompanyDAO();

                result = companyDAO.GetCustomerDeliveryAddress(WCustomerDAO.GetExternalRef(Convert.ToInt32(WLogonDetail.CustomerId)));


            }
            else
            {
                var companyDAO = new WCompanyDAO();
                result = companyDAO.GetCustomerDeliveryAddress(WCustomerDAO.GetExternalRef(Convert.ToInt32(customerId)));

            }


            // AllowGet is needed because MVC rejects JSON responses to GET requests by default.
            return new JsonResult
            {
                Data = new { DeliveryAddressData = result },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }


        [HttpPost]
        public void ExportCompanyInformation(RICompany model)
        {

            DataTable dtSiparisler = new DataTable();   

            if (WLogonDetail.IsResponsible == false)
            {
                dtSiparisler = WCompanyDAO.GetExcelData(WCustomerDAO.GetExternalRef(Convert.ToInt32(WLogonDetail.CustomerId)));
            }
            else
            {
                dtSiparisler = WCompanyDAO.GetExcelData(WCustomerDAO.GetExternalRef(Convert.ToInt32(model.CustomerId)));
            }


            DataGrid dg = new DataGrid();
            // With automatic columns turned off, only the five columns added by GetColumns appear,
            // even if the DataTable holds more fields.
            dg.AutoGenerateColumns = false;

            dg = GetColumns(dg);

            dg.DataSource = dtSiparisler;
            dg.DataBind();


            // The response is cleared first so that no earlier output or headers end up inside the
            // downloaded file.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            Response.ContentEncoding = Encoding.GetEncoding("utf-8");
            Response.Charset = "utf-8";

            // The file name is BIL followed by the current day, month and four-digit year, for
            // example BIL plus eight digits and .xls.
            Response.AppendHeader
                ("Content-Disposition", "attachment;filename=BIL" +
                    DateTime.Now.ToString("ddMMyyyy") + ".xls");
            Response.ContentType = "application/vnd.xls";

            StringWriter stringWrite = new StringWriter();
            HtmlTextWriter htmlWrite =
                new HtmlTextWriter(stringWrite);

            dg.RenderControl(htmlWrite);

            // The meta tag tells Excel to read the HTML table as UTF-8, so the non-ASCII header
            // text displays correctly.
            Response.Write("<meta http-equiv='Content-Type' content='text/html;" + " charset=utf-8' />" + stringWrite.ToString());

            // Response.End stops the request here, so nothing else is written after the table.
            Response.End();

        }

        /// <summary>
        /// Maps DataTable fields to visible headers in display order. A DataField missing from the
        /// table causes an error during DataBind.
        /// </summary>
        private DataGrid GetColumns(DataGrid dg)
        {
            var column = new BoundColumn();
            column.HeaderText = "Müşteri Adı";
            column.DataField = "CARI_ISIM";
            dg.Columns.Add(column);
            
            column = new BoundColumn();
            column.HeaderText = "Müşteri Kodu";
            column.DataField = "CARI_KOD";
            dg.Columns.Add(column);

            column = new BoundColumn();
            column.HeaderText = "Adres";
            column.DataField = "CARI_ADRES";
            dg.Columns.Add(column);

            column = new BoundColumn();
            column.HeaderText = "Şehir";
            column.DataField = "IL";
            dg.Columns.Add(column);

            column = new BoundColumn();
            column.HeaderText = "Telefon";
            column.DataField = "CARI_TEL";
            dg.Columns.Add(column);
            
            return dg;
        }

    }
}
