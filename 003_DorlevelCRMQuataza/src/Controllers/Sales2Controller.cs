/*
 * Copies files that a user has already uploaded through the ajax upload control into folders the
 * web application serves, then sends the user on to the report page. Index shows the upload form.
 * Upload copies each filled slot of the posted model from its stored upload location to a path
 * built by GetPublishPath. When no slot was filled, the same form is shown again with an error.
 * GetPublishPath turns the stored upload name into a bare file name and places it under the folder
 * named by an app setting.
 */
using System;
using System.Web.Mvc;
using Dorlevel.CRM.Entity.FileUpload;
using Telerik.Web.Mvc;
using Dorlevel.CRM.Communication.Provider;
using Dorlevel.CRM.Entity.Communication;
using Dorlevel.CRM.Entity.Sale;
using Dorlevel.CRM.Helper;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Utils;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Sale;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Types;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.Common.Mvc.Controls.Provider;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.Transaction.Sale;
using Dorlevel.CRM.Quataza.Transaction;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using System.ComponentModel.DataAnnotations;
using Dorlevel.Common.Data.Provider;
namespace Dorlevel.CRM.Quataza.Controllers
{
    public class Sales2Controller : CRM2Controller
    {
        /// <summary>
        /// Renders the same view that Upload shows again when nothing was posted.
        /// </summary>
        public ActionResult Index()
        {
            return NView("SalesConditionAndPrice");
        }

        /// <summary>
        /// Publishes only the first file of each non-null slot. Sales conditions and both price
        /// lists go to the folder named by "quataza.links", and the three bonus documents to
        /// "quataza.documents". A file already published under the same name is overwritten.
        /// </summary>
        public ActionResult Upload(RISales model)
        {
            try
            {
                // Stays true only if all six slots arrive null; each branch that copies a file
                // clears it, so one file is enough to reach the redirect.
                bool isEmpty = true;

                if (model.SaleConditions != null)
                {
                    AjaxUplodFileModel file = model.SaleConditions[0];
                    string path = GetPublishPath("quataza.links", file.FileName);
                    // The source is resolved from the same stored name that GetPublishPath
                    // shortens, so both paths refer to one upload.
                    System.IO.File.Copy(NFileUpload.GetFilePath(file.FileName), path, true);

                    isEmpty = false;
                }

                if (model.PriceList1 != null)
                {
                    AjaxUplodFileModel file = model.PriceList1[0];
                    string path = GetPublishPath("quataza.links", file.FileName);
                    System.IO.File.Copy(NFileUpload.GetFilePath(file.FileName), path, true);
                    isEmpty = false;
                }
                if (model.PriceList2 != null)
                {
                    AjaxUplodFileModel file = model.PriceList2[0];
                    string path = GetPublishPath("quataza.links", file.FileName);
                    System.IO.File.Copy(NFileUpload.GetFilePath(file.FileName), path, true);

                    isEmpty = false;
                }
                if (model.BonusAgreement != null)
                {
                    AjaxUplodFileModel file = model.BonusAgreement[0];
                    string path = GetPublishPath("quataza.documents", file.FileName);
                    System.IO.File.Copy(NFileUpload.GetFilePath(file.FileName), path, true);

                    isEmpty = false;
                }
                if (model.BonusText != null)
                {
                    AjaxUplodFileModel file = model.BonusText[0];
                    string path = GetPublishPath("quataza.documents", file.FileName);
                    System.IO.File.Copy(NFileUpload.GetFilePath(file.FileName), path, true);

                    isEmpty = false;
                }
                if (model.EncouragementBonus != null)
                {
                    AjaxUplodFileModel file = model.EncouragementBonus[0];
                    string path = GetPublishPath("quataza.documents", file.FileName);
                    System.IO.File.Copy(NFileUpload.GetFilePath(file.FileName), path, true);

                    isEmpty = false;
                }

                string message = string.Empty;
                if (isEmpty)
                {
                    message = "Hiçbir dosya yüklenmedi.";
                    // The error goes to ModelValidation and the posted model is rendered again so
                    // the form can show it.
                    ModelValidation.AddError(message);

                    return NView("SalesConditionAndPrice", model);
                }

                // On success the user leaves this controller for the Index action of Report2.
                return RedirectToAction("Index", "../Quataza/Report2");
            }
            catch (Exception)
            {
                // Any failure, including a missing source file or the ArgumentException from
                // GetPublishPath, returns plain text, and the form is not rendered again.
                return Content("Yükleme sırasında hata oluştu.");
            }
        }

        /// <summary>
        /// Drops everything up to and including the first underscore, then any directory part; with
        /// no underscore, IndexOf gives -1 and the whole name is kept. Example: "a1b2_Prices.pdf"
        /// becomes "Prices.pdf", mapped under the folder read from the setting.
        /// </summary>
        private string GetPublishPath(string settingKey, string fileName)
        {
            string name = System.IO.Path.GetFileName(fileName.Substring(fileName.IndexOf("_") + 1));
            if (string.IsNullOrEmpty(name))
            {
                // An empty result, such as a name ending in an underscore, is refused rather than
                // mapped to the folder itself.
                throw new ArgumentException("fileName");
            }
            return Server.MapPath(NAppSettings.ReadSetting<string>(settingKey) + "\\" + name);
        }
    }
}
