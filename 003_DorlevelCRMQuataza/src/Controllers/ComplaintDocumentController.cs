/*
 * Exposes complaint documents through the shared CRM document controller. Each action hands its
 * ids to the base implementation. The overrides fix the object type, controller path, view names
 * and group display that the base works with.
 */
using Dorlevel.Framework.Statics;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.CRM.BusinessLogic;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Web.Mvc;
using NHibernate.Criterion;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Entity.Enumeration;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class ComplaintDocumentController :
        CRMDocumentController<BELRORA_ComplaintDocumentEntity, DocumentMapEntity, DocumentGroupEntity>
    {
        protected override string GetControllerName()
        {
            return "../Quataza/ComplaintDocument";
        }

        /// <summary>
        /// The matchId argument is not read, so every document handled here is filed under the
        /// complaint object type.
        /// </summary>
        protected override ObjectTypeEnum GetDocumentObjectType(int matchId)
        {
            return ObjectTypeEnum.Complaints;
        }     

        public override ActionResult List(int matchId)
        {
            return base.List(matchId);
        }

        /// <summary>
        /// matchId must be supplied, because calling Value on a null nullable throws
        /// InvalidOperationException before the base method runs.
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
        /// Takes nullable ids for binding and then unwraps both with Value, so a request missing
        /// either id throws before CRMDeleteDocument2 is reached.
        /// </summary>
        public ActionResult DeleteDocument2(int? matchId, int? documentId)
        {
            return base.CRMDeleteDocument2(matchId.Value, documentId.Value);
        }

        /// <summary>
        /// All four view names point into the Document2 view folder.
        /// </summary>
        protected override string DocumentListViewName
        {
            get
            {
                return "Document2/DocumentList";
            }
        }

        protected override string AddDocumentViewName
        {
            get
            {
                return "Document2/AddDocument";
            }
        }

        protected override string EditDocumentViewName
        {
            get
            {
                return "Document2/EditDocument";
            }
        }

        protected override string DeleteDocumentViewName
        {
            get
            {
                return "Document2/DeleteDocument";
            }
        }

        /// <summary>
        /// Complaint documents are handled without document groups.
        /// </summary>
        protected override bool ShowDocumentGroup()
        {
            return false;
        }
    }
}
