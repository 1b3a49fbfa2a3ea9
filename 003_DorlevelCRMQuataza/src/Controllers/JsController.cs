/*
 * Serves the Global and Global2 views as JavaScript, because each action sets the response content
 * type to text/javascript before rendering.
 */
using System.Web;
using System.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class JsController : QuatazaBaseController
    {
        public ActionResult Global()
        {
            Response.ContentType = "text/javascript";

            return View("Global");
        }

        public ActionResult Global2()
        {
            Response.ContentType = "text/javascript";

            return View("Global2");
        }
    }
}
