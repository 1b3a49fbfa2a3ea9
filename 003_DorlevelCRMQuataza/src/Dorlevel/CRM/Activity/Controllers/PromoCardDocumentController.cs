/*
 * Configures the generic document controller for promo card documents. It fixes the controller
 * path, reports object type CKartOnay, hides document groups and points to the Document2 views.
 * The list, add, edit and delete actions pass straight to the base. Add and the extra
 * DeleteDocument2 action take nullable ids and unwrap them with .Value, so a request that omits an
 * id throws before reaching the base.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Main.Common.DocModel;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.BLL;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Callback;
using Dorlevel.CRM.Quataza.Controllers;

namespace Dorlevel.CRM.Activity.Controllers
{
    public class PromoCardDocumentController : CRMDocumentController<BELRORA_PromoCardDocumentsEntity, DocumentMapEntity, DocumentGroupEntity>
    {
        protected override string GetControllerName()
        {
            return "../Quataza/PromoCardDocument";
        }

        /// <summary>
        /// matchId is ignored, so every match gets the same object type.
        /// </summary>
        protected override ObjectTypeEnum GetDocumentObjectType(int matchId)
        {
            return ObjectTypeEnum.CKartOnay;
        }

        protected override bool ShowDocumentGroup()
        {
            return false;
        }

        public override ActionResult List(int matchId)
        {
            return base.List(matchId);
        }

        /// <summary>
        /// matchId is nullable in the signature but required in practice: .Value throws when it is
        /// absent.
        /// </summary>
        public override ActionResult AddDocument(int? matchId)
        {
            return base.AddDocument(matchId.Value);
        }

        public override ActionResult EditDocument(int documentId, int matchId)
        {
            return base.EditDocument(documentId, matchId);
        }

        public override ActionResult DeleteDocument(int matchId, int documentId)
        {
            return base.DeleteDocument(matchId, documentId);
        }

        /// <summary>
        /// Sends the deletion through the base's CRMDeleteDocument2 instead of DeleteDocument. Both
        /// ids must be supplied.
        /// </summary>
        public ActionResult DeleteDocument2(int? matchId, int? documentId)
        {
            return CRMDeleteDocument2(matchId.Value, documentId.Value);
        }

        /// <summary>
        /// All four view names resolve under the Document2 folder.
        /// </summary>
        protected override string DocumentListViewName
        {
            get { return "Document2/DocumentList"; }
        }

        protected override string AddDocumentViewName
        {
            get { return "Document2/AddDocument"; }
        }

        protected override string EditDocumentViewName
        {
            get { return "Document2/EditDocument"; }
        }

        protected override string DeleteDocumentViewName
        {
            get { return "Document2/DeleteDocument"; }
        }
    }
}
