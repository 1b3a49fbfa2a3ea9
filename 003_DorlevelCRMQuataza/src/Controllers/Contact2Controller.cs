/*
 * Serves the contacts page with its default view and no model.
 */
using System;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using Dorlevel.CRM.Main.Controls;
using Dorlevel.CRM.Main.Form;
using Dorlevel.CRM.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class Contact2Controller : CRM2Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
