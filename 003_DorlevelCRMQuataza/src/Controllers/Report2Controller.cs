/*
 * Gives each request this controller handles an empty report data list and a false export flag in
 * the ViewBag, before any action runs.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Dorlevel.Framework.Core;
using Dorlevel.Framework.Common;
using Dorlevel.Common.Data;
using Dorlevel.CRM.Business;
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Common;
using Dorlevel.Framework.Web;
using Dorlevel.CRM.Common.Controllers;

namespace Dorlevel.CRM.Quataza.Controllers
{
	public partial class Report2Controller : MSExcelExportController
	{
        protected override void Initialize(System.Web.Routing.RequestContext requestContext)
        {
            // Runs first so the controller context is set up before the ViewBag defaults below are
            // written.
            base.Initialize(requestContext);
            this.ViewBag.ReportData = new List<object>();
            this.ViewBag.ReportExport = false;
        }
	}

}
