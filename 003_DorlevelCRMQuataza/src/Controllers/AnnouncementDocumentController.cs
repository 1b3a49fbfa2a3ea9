using System;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Persister;
using Dorlevel.Framework.Types.QueryBuilder;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.CRM.Web.Mvc.Controls;
using Dorlevel.CRM.Main;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Types;
using System.Collections.Generic;
using System.IO;


#pragma warning disable 1591

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class AnnouncementDocumentController : CRMDocumentController<BELRORA_AnnouncementDocumentsEntity, DocumentMapEntity, DocumentGroupEntity>
    {
        #region Controller methods for 'AnnouncementDocument' table operations.
        /// <summary>
        /// Gets the name of the controller.
        /// </summary>
        /// <returns>controller name</returns>
        protected override string GetControllerName()
        {
            return "../Quataza/AnnouncementDocument";
        }

        /// <summary>
        /// Gets Document ObjectType value for an ObjectTypeEnum.
        /// </summary>
        /// <param name="matchId">The match id</param>
        /// <returns>object type</returns>
        protected override ObjectTypeEnum GetDocumentObjectType(int matchId)
        {
            return ObjectTypeEnum.Announcement;
        }

        /// <summary>
        /// Gets the show document group value.
        /// </summary>
        /// <returns>true if showing document groups, otherwise false</returns>
        protected override bool ShowDocumentGroup()
        {
            return false;
        }

        /// <summary>
        /// Generates list page.
        /// </summary>
        /// <param name='matchId'>parent table key</param>
        /// <returns>list page</returns>
        public override ActionResult List(int matchId)
        {
            return base.List(matchId);
        }

        /// <summary>
        /// Adds document.
        /// </summary>
        /// <param name='matchId'>parent table key</param>
        /// <returns>Add document result</returns>
        public override ActionResult AddDocument(int? matchId)
        {
            return base.AddDocument(matchId.Value);
        }

        /// <summary>
        /// Edits the document.
        /// </summary>
        /// <param name='documentId'>document key</param>
        /// <param name='matchId'>parent table key</param>
        /// <returns>edit document result</returns>
        public override ActionResult EditDocument(int documentId, int matchId)
        {
            return base.EditDocument(documentId, matchId);
        }

        /// <summary>
        /// Deletes document.
        /// </summary>
        /// <param name='matchId'>parent table key</param>
        /// <param name='documentId'>document key</param>
        /// <returns>result of delete</returns>
        public override ActionResult DeleteDocument(int matchId, int documentId)
        {
            return base.DeleteDocument(matchId, documentId);
        }

        /// <summary>
        /// Views a document.
        /// </summary>
        /// <param name='documentId'>document id</param>
        /// <returns>partial view result for document viewing</returns>
        public override ActionResult ViewDocument(int documentId)
        {
            return base.ViewDocument(documentId);
        }

        /// <summary>
        /// Document Viewer Page
        /// </summary>
        /// <param name="path">view file action result for document viewing</param>
        /// <param name="fileName">file name to download</param>
        /// <returns>return view</returns>
        public ActionResult DocumentViewer(string path, string fileName)
        {
            path = CRMHelper.DecodeFrom64(path);
            if (path.IndexOf("://") > -1)
            {
                // Only to an address of this site.
                Uri target;
                Response.Redirect(Uri.TryCreate(path, UriKind.Absolute, out target) && target.Host == Request.Url.Host ? path : Url.NContent("~/Content/crm/images/not_found.png"));
            }
            else
            {
                string prefix = Dorlevel.Framework.Types.NAppSettings.ReadSetting("DocumentViewerFilenamePrefix", "");
                string[] domainAndFile = path.Split('-');
                if (domainAndFile.Length > 1 && domainAndFile[1].Equals(prefix) && Path.GetFullPath(path).StartsWith(Path.GetFullPath(Dorlevel.CRM.Web.Configuration.CRMWebConfiguration.UploadedObjectsPath)))
                {
                    // modify file name to upodated one if file is not uploaded at first move.
                    path = path.Replace(path.Substring(path.LastIndexOf("\\")), "\\" + Path.GetFileName(fileName));
                    FileContentResult file = GetFile(path, fileName);
                    if (file == null)
                    {
                        Response.Redirect(Url.NContent("~/Content/crm/images/not_found.png"));
                    }
                    else
                        return file;
                }
                else
                {
                    Response.Redirect(Url.NContent("~/Content/crm/images/not_found.png"));
                }
            }

            return View();
        }

        /// <summary>
        /// File retrieving function
        /// </summary>
        /// <param name="path">file path</param>
		/// <param name="fileName">file name to download</param>
        /// <returns>File as FileContentResult</returns>
        public FileContentResult GetFile(string path, string fileName)
        {
            byte[] data = null;
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                int fileLength = (int)fileStream.Length;
                data = new byte[fileLength];
                // Count bytes read per loop
                int bytesRead;
                // Total bytes read per data
                int totalBytesRead = 0;
                while ((bytesRead = fileStream.Read(data, totalBytesRead, fileLength - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;
                }

                fileStream.Close();
                string mimeType = CRMHelper.GetMIMEType(path);
                string fileDownloadName = fileName;
                if (fileName == null || fileName == "")
                    fileDownloadName = "downloadedFile";
                return File(data, mimeType, fileDownloadName);
            }
            catch
            {
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return null;
        }

        /// <summary>
        /// Deletes document.
        /// </summary>
        /// <param name='matchId'>parent table key</param>
        /// <param name='documentId'>document key</param>
        /// <returns>result of delete document</returns>
        public ActionResult DeleteDocument2(int? matchId, int? documentId)
        {
            return base.CRMDeleteDocument2(matchId.Value, documentId.Value);
        }
        #endregion Controller methods for 'AnnouncementDocument' table operations.

        #region view name properties

        /// <summary>
        /// Gets the view name of document list
        /// </summary>
        protected override string DocumentListViewName
        {
            get { return "Document2/DocumentList"; }
        }

        /// <summary>
        /// Gets the view name of add documents
        /// </summary>
        protected override string AddDocumentViewName
        {
            get { return "Document2/AddDocument"; }
        }

        /// <summary>
        /// Gets the view name of edit documents
        /// </summary>
        protected override string EditDocumentViewName
        {
            get { return "Document2/EditDocument"; }
        }
        /// <summary>
        /// Gets the view name of delete documents
        /// </summary>
        protected override string DeleteDocumentViewName
        {
            get { return "Document2/DeleteDocument"; }
        }

        #endregion
    }
}

#pragma warning restore 1591
