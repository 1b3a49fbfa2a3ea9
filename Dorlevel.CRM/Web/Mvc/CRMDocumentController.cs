using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Web.Configuration;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Types;

namespace Dorlevel.CRM.Web.Mvc
{
    /// <summary>
    /// The documents of a record (an announcement, a complaint, ...), the record being given by
    /// matchId. A document is a file in the upload folder and a DocumentEntity row; a TMap row ties
    /// it to the record (by GetDocumentObjectType and matchId), and a TDoc row (Id = matchId) is the
    /// record's own list of its documents. The derived controller names itself, the kind of record
    /// and its views.
    /// </summary>
    public abstract class CRMDocumentController<TDoc, TMap, TGroup> : CRM2Controller
        where TDoc : NDocumentMatchEntity, new()
        where TMap : DocumentMapEntity, new()
        where TGroup : DocumentGroupEntity
    {
        /// <summary>
        /// The controller's path as the application's links write it, e.g. "../Quataza/AnnouncementDocument".
        /// </summary>
        protected abstract string GetControllerName();

        protected abstract ObjectTypeEnum GetDocumentObjectType(int matchId);

        /// <summary>
        /// True when a document is filed under a DocumentGroupEntity (chosen from ViewBag.DocumentGroups).
        /// </summary>
        protected virtual bool ShowDocumentGroup()
        {
            return false;
        }

        protected virtual string DocumentListViewName
        {
            get { return "DocumentList"; }
        }

        protected virtual string AddDocumentViewName
        {
            get { return "AddDocument"; }
        }

        protected virtual string EditDocumentViewName
        {
            get { return "EditDocument"; }
        }

        protected virtual string DeleteDocumentViewName
        {
            get { return "DeleteDocument"; }
        }

        /// <summary>
        /// The record's documents (a list of DocumentEntity).
        /// </summary>
        public virtual ActionResult List(int matchId)
        {
            PrepareViewBag(matchId);
            return NView(DocumentListViewName, GetDocuments(matchId));
        }

        /// <summary>
        /// GET: the form (a file input, "Description" and, with document groups, "DocumentGroupId").
        /// POST: stores the posted file as a document of the record and goes back to the list.
        /// </summary>
        public virtual ActionResult AddDocument(int? matchId)
        {
            PrepareViewBag(matchId.Value);
            HttpPostedFileBase file = PostedFile();
            if (Request.HttpMethod != "POST" || file == null)
                return NView(AddDocumentViewName, new DocumentEntity());

            var document = new DocumentEntity
            {
                FileName = Path.GetFileName(file.FileName),
                Description = Request.Form["Description"],
                InsertDate = DateTime.Now
            };
            document.FilePath = StoreFile(file);

            using (var persister = new NPersister())
            {
                persister.Save(document);
                persister.Save(new TMap
                {
                    DocumentId = document.DocumentId,
                    ObjectTypeByte = (byte)GetDocumentObjectType(matchId.Value),
                    ObjectId = matchId.Value,
                    DocumentGroupId = PostedDocumentGroupId()
                });
                persister.Save(new TDoc { Id = matchId.Value, DocumentId = document.DocumentId, Document = document });
                persister.Commit();
            }

            return NRedirect(ListUrl(matchId.Value));
        }

        /// <summary>
        /// GET: the form of the document. POST: saves "Description" ("DocumentGroupId") and, when a
        /// file is posted, puts it in the place of the document's file.
        /// </summary>
        public virtual ActionResult EditDocument(int documentId, int matchId)
        {
            PrepareViewBag(matchId);
            using (var persister = new NPersister())
            {
                var document = persister.Get<DocumentEntity>(documentId);
                if (Request.HttpMethod != "POST")
                    return NView(EditDocumentViewName, document);

                document.Description = Request.Form["Description"];
                HttpPostedFileBase file = PostedFile();
                if (file != null)
                {
                    System.IO.File.Delete(document.FilePath);
                    document.FileName = Path.GetFileName(file.FileName);
                    document.FilePath = StoreFile(file);
                }
                persister.Update(document);

                if (ShowDocumentGroup())
                {
                    foreach (TMap map in Maps(persister, documentId, matchId))
                    {
                        map.DocumentGroupId = PostedDocumentGroupId();
                        persister.Update(map);
                    }
                }
                persister.Commit();
            }

            return NRedirect(ListUrl(matchId));
        }

        /// <summary>
        /// GET: asks whether the document is to be deleted. POST: deletes it.
        /// </summary>
        public virtual ActionResult DeleteDocument(int matchId, int documentId)
        {
            PrepareViewBag(matchId);
            if (Request.HttpMethod != "POST")
            {
                using (var persister = new NPersister())
                {
                    return NView(DeleteDocumentViewName, persister.Get<DocumentEntity>(documentId));
                }
            }

            Delete(matchId, documentId);
            return NRedirect(ListUrl(matchId));
        }

        /// <summary>
        /// The document's file, to download.
        /// </summary>
        public virtual ActionResult ViewDocument(int documentId)
        {
            using (var persister = new NPersister())
            {
                var document = persister.Get<DocumentEntity>(documentId);
                return File(document.FilePath, MimeMapping.GetMimeMapping(document.FileName), document.FileName);
            }
        }

        /// <summary>
        /// Deletes the document at once (the grids of the Ajax pages) and answers with JSON.
        /// </summary>
        protected ActionResult CRMDeleteDocument2(int matchId, int documentId)
        {
            Delete(matchId, documentId);
            return NJson(documentId);
        }

        private void Delete(int matchId, int documentId)
        {
            using (var persister = new NPersister())
            {
                persister.CreateQuery("delete from " + typeof(TDoc).Name + " where Id = :matchId and DocumentId = :documentId")
                    .SetParameter("matchId", matchId)
                    .SetParameter("documentId", documentId)
                    .ExecuteUpdate();
                foreach (TMap map in Maps(persister, documentId, matchId))
                    persister.Delete(map);

                var document = persister.Get<DocumentEntity>(documentId);
                persister.Delete(document);
                persister.Commit();
                System.IO.File.Delete(document.FilePath);
            }
        }

        private IList<TMap> Maps(NPersister persister, int documentId, int matchId)
        {
            return persister.CreateQuery("from " + typeof(TMap).Name + " m where m.DocumentId = :documentId and m.ObjectTypeByte = :objectType and m.ObjectId = :matchId")
                .SetParameter("documentId", documentId)
                .SetParameter("objectType", (byte)GetDocumentObjectType(matchId))
                .SetParameter("matchId", matchId)
                .List<TMap>();
        }

        private IList<DocumentEntity> GetDocuments(int matchId)
        {
            using (var persister = new NPersister())
            {
                return persister.CreateQuery("select d from DocumentEntity d, " + typeof(TMap).Name + " m where m.DocumentId = d.DocumentId and m.ObjectTypeByte = :objectType and m.ObjectId = :matchId order by d.InsertDate")
                    .SetParameter("objectType", (byte)GetDocumentObjectType(matchId))
                    .SetParameter("matchId", matchId)
                    .List<DocumentEntity>();
            }
        }

        private void PrepareViewBag(int matchId)
        {
            ViewBag.MatchId = matchId;
            ViewBag.ControllerName = GetControllerName();
            ViewBag.ShowDocumentGroup = ShowDocumentGroup();
            if (ShowDocumentGroup())
            {
                using (var persister = new NPersister())
                {
                    ViewBag.DocumentGroups = persister.CreateQuery("from " + typeof(TGroup).Name + " g order by g.Name").List<TGroup>();
                }
            }
        }

        private HttpPostedFileBase PostedFile()
        {
            HttpPostedFileBase file = Request.Files.Count > 0 ? Request.Files[0] : null;
            return file != null && file.ContentLength > 0 ? file : null;
        }

        private int? PostedDocumentGroupId()
        {
            int groupId;
            return ShowDocumentGroup() && Int32.TryParse(Request.Form["DocumentGroupId"], out groupId) ? groupId : (int?)null;
        }

        /// <summary>
        /// Saves the file in the upload folder as "{guid}-{DocumentViewerFilenamePrefix}-{name}"
        /// and gives its path.
        /// </summary>
        private string StoreFile(HttpPostedFileBase file)
        {
            string folder = CRMWebConfiguration.UploadedObjectsPath;
            Directory.CreateDirectory(folder);
            string prefix = NAppSettings.ReadSetting("DocumentViewerFilenamePrefix", "");
            string path = Path.Combine(folder, Guid.NewGuid().ToString("N") + "-" + prefix + "-" + Path.GetFileName(file.FileName));
            file.SaveAs(path);
            return path;
        }

        private string ListUrl(int matchId)
        {
            // The controllers are written relative to the application root ("../Quataza/...").
            return Url.Content("~/" + GetControllerName().Replace("../", "").TrimStart('/') + "/List?matchId=" + matchId);
        }
    }
}
