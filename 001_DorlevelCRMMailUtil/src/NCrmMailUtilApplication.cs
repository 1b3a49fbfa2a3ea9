/*
 * Declares the MVC application class, inheriting all behavior from NMvcApplication.
 */
using Dorlevel.CRM.MailUtil.Controllers;
using Dorlevel.Framework.Common;
using Dorlevel.Framework.Web.Mvc;


namespace Dorlevel.CRM.MailUtil
{
    public class NCrmMailUtilApplication : NMvcApplication
    {
    }
}
