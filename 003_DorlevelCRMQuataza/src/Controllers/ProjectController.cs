/*
 * Serves the project request pages of a CRM web module: it creates and edits project records with
 * their product lines, attaches contacts, rivals and products through small JSON actions, and
 * moves a project through its status workflow. Form posts carry a composite of the project and its
 * product list. They run inside an NTransaction and, on success, redirect to the edit page or the
 * index; on failure they add errors to ModelState and redisplay the edit view. The Won path moves
 * StatusByte from transfer start, through delivery address or sales manager approval, to approval
 * or rejection, and then to transfer waiting, with ValidateTransferStartEntity gating the later
 * steps. A reseller change is detected by comparing ResellerId with OldResellerId, which is set
 * when the edit page loads, and it reprices the product lines through RecalculateProductValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Main;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Main.Controllers;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Web;

namespace Dorlevel.CRM.Quataza.Controllers
{
    /// <summary>
    /// Actions return either full views built around BELRORA_ProjectCompositeEntity or JSON objects
    /// with a success flag for script calls; the JSON actions swallow every exception and report
    /// success = false with no detail.
    /// </summary>
    public class ProjectController : CRMController
    {
        // GET: Project
        public ActionResult Index(int? projectId, string operationType = "")
        {
            // Only ViewBag is filled here. CloseProject's lost branch lands on this action with
            // operationType set to "selectLoseReason".
            ViewBag.OperationType = operationType;
            
            // When no id is given, ViewBag.ProjectId is left unset, so the view reads null for it.
            if (projectId.HasValue)
                ViewBag.ProjectId = projectId.Value;

            return View();
        }

        public ActionResult NewProjectRequest()
        {
            // Builds an unsaved project prefilled for the logged-on party, with status Open and
            // the current local time as request date; nothing is written until the form is posted.
            BELRORA_ProjectCompositeEntity composite = new BELRORA_ProjectCompositeEntity();
            
            composite.Project.Status = BELRORA_ProjectStatusEnum.Open;
            composite.Project.PartyId = LogonDetail.Current.PartyId;
            // Both the key and the loaded PartyEntity are set, so the model carries the party
            // object along with its id.
            composite.Project.Party = BaseDAO.Get<PartyEntity>(LogonDetail.Current.PartyId);
            composite.Project.RequestDate = DateTime.Now;

            // The confirmation question is translated here and passed to the view through ViewBag.
            ViewBag.ConfirmQuestion = LangTranslator.CrmLangTranslate(LangCRMCustomization.NewProjectRequest);
            
            return View(composite);
        }

        [HttpPost]
        public ActionResult NewProjectRequest(BELRORA_ProjectCompositeEntity compProject)
        {
            BELRORA_ProjectEntity project = compProject.Project;
            List<BELRORA_ProjectProductEntity> projectProductsList = compProject.ProjectProductList;

            // The project name is the only required field on creation; without it nothing is
            // saved.
            if (project.Name.Assigned())
            {
                using (NTransaction nt = NTransaction.BeginTransaction())
                {
                    try
                    {
                        if (project.ResellerId.HasValue)
                        {
                            // A project code is issued only when a reseller was chosen;
                            // WNumberGenerator is asked for the next number for that reseller id.
                            project.ProjectCode = BusinessLogic.WNumberGenerator.GetNextProjectNumber(project.ResellerId.Value);
                        }
                        
                        BaseDAO.Save(project);
                        // Product lines are saved after the project because each line takes the
                        // project's generated Code as its ProjectId. A null list throws here, and
                        // the catch below turns the exception into a model error.
                        foreach (BELRORA_ProjectProductEntity pproduct in projectProductsList)
                        {
                            pproduct.ProjectId = project.Code;
                            BaseDAO.Save(pproduct);
                        }

                        // Commit comes before the notification and redirect. If any save throws,
                        // Commit is skipped and the exception message becomes a model error.
                        nt.Commit();

                        if (project.ResellerId.HasValue)
                        {
                            AddWarningNotification(String.Format(LangTranslator.CrmLangTranslate(LangCRMCustomization.NotificationAboutAssignedProjectCode), project.ProjectCode));
                        }

                        // Redirecting to the edit page of the new Code means that refreshing the
                        // browser does not repost the creation form.
                        return Redirect(Url.Action("EditProjectRequest", "../Quataza/Project", new { projectId = project.Code }));
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }
            else
            {
                // Clearing removes the binding errors from the post, so the user sees only the
                // single "enter project name" message.
                ModelState.Clear();

                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.EnterProjectName));
            }

            // Reached when the name is missing or after an exception; the posted composite is
            // shown again, so the user keeps what was entered.
            return View(compProject);
        }


        public ActionResult EditProjectRequest(int projectId, string operationType = "")
        {
            BELRORA_ProjectCompositeEntity composite = new BELRORA_ProjectCompositeEntity();
            composite.Project = BaseDAO.Get<BELRORA_ProjectEntity>(projectId);
            // isNewDeliveryAddress is derived on each load from whether NewDeliveryAddressId is
            // assigned, so the form opens in the matching address mode.
            if (composite.Project.NewDeliveryAddressId.Assigned())
            {
                composite.Project.isNewDeliveryAddress = true;
            }
            else
            {
                composite.Project.isNewDeliveryAddress = false;
            }

            // OldResellerId records the reseller at load time. The post actions compare the posted
            // OldResellerId with ResellerId to decide whether to reprice the product lines and
            // issue a new project code.
            composite.Project.OldResellerId = composite.Project.ResellerId;
            
            string queryProduct = "from BELRORA_ProjectProductEntity where ProjectId = " + projectId;
            // Requesting page 1 with Int32.MaxValue as page size loads every product line of the
            // project into one list.
            composite.ProjectProductList = CRMCommonDAO.PageOf<BELRORA_ProjectProductEntity>(queryProduct, null, 1, Int32.MaxValue).PageOfResults.ToList();

            ViewBag.OperationType = operationType;

            return View(composite);
        }

        [HttpPost]
        public ActionResult EditProjectRequest(BELRORA_ProjectCompositeEntity compProject)
        {
            BELRORA_ProjectEntity project = compProject.Project;

            // Clearing first discards model binding errors, so only the checks below decide
            // whether the save goes ahead. The posted product list is not saved by this action.
            ModelState.Clear();
            
            if (project.Name.Assigned())
            {
                // Once a project has left Open and is not Lost, a reseller is mandatory; Open and
                // Lost projects may be saved without one.
                if ((project.Status != BELRORA_ProjectStatusEnum.Open && project.Status != BELRORA_ProjectStatusEnum.Lost) &&  project.ResellerId.NotAssigned())
                {
                    ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.PleaseSelectReseller));
                }
                else
                {
                    using(NTransaction nt = NTransaction.BeginTransaction())
                    {
                        try
                        {
                            // Repricing runs before the project update, in the same request.
                            // RecalculateProductValues opens its own NPersister for the product
                            // lines.
                            if (project.OldResellerId != project.ResellerId)
                            {
                                RecalculateProductValues(project);
                                AddWarningNotification("Bayi değiştiğinden ürün değerleri tekrar hesaplanacak.");
                            }

                            // With a new delivery address, an address that has no AddressCode yet
                            // is inserted and linked, which sets Won_DeliveryAddressWaiting. An
                            // address that has a code is updated in place, which sets
                            // Won_SalesManagerApprovalWaiting. Without a new address, a chosen
                            // sub-reseller also sets Won_SalesManagerApprovalWaiting. These
                            // changes apply on every save, whatever the current status.
                            if (project.isNewDeliveryAddress == true)
                            {
                                if (project.NewDeliveryAddress.AddressCode.NotAssigned())
                                {
                                    BaseDAO.Save(project.NewDeliveryAddress);
                                    // The inserted address's generated Code is copied back so the
                                    // project references the new row.
                                    project.NewDeliveryAddressId = project.NewDeliveryAddress.Code;
                                    project.StatusByte = BELRORA_ProjectStatusEnum.Won_DeliveryAddressWaiting.ToByte();
                                }
                                else
                                {
                                    BaseDAO.Update(project.NewDeliveryAddress);
                                    project.StatusByte = BELRORA_ProjectStatusEnum.Won_SalesManagerApprovalWaiting.ToByte();
                                }

                               
                            }
                            else if (project.SubResellerId.Assigned())
                            {
                                project.StatusByte = BELRORA_ProjectStatusEnum.Won_SalesManagerApprovalWaiting.ToByte();
                            }

                            // && binds tighter than ||. A code is issued either when none exists
                            // and a reseller is set, or whenever ResellerId differs from
                            // OldResellerId; for example, a change from 5 to 7 draws a fresh
                            // number for reseller 7.
                            if (project.ProjectCode.NotAssigned() && project.ResellerId != null || project.ResellerId != project.OldResellerId)
                            {
                                project.ProjectCode = BusinessLogic.WNumberGenerator.GetNextProjectNumber(project.ResellerId);
                            }

                            if (project.ResellerId.NotAssigned())
                            {
                                // Dropping the navigation object makes Reseller agree with the
                                // empty ResellerId before the update.
                                project.Reseller = null;
                            }
                            
                            BaseDAO.Update(project);

                            nt.Commit();
                            if (project.ResellerId.HasValue)
                            {
                                AddWarningNotification(String.Format(LangTranslator.CrmLangTranslate(LangCRMCustomization.NotificationAboutAssignedProjectCode), project.ProjectCode));
                            }
                            // This relies on the enum's byte ordering. Statuses at or above
                            // Won_DeliveryAddressWaiting return to the index, and lower ones stay
                            // on the edit page of the same project.
                            if (project.StatusByte >= BELRORA_ProjectStatusEnum.Won_DeliveryAddressWaiting.ToByte())
                            {
                                return Redirect(Url.Action("Index", "../Quataza/Project"));
                            }
                            else
                            {
                                return Redirect(Url.Action("EditProjectRequest", "../Quataza/Project", new { projectId = project.Code }));
                            }
                            
                        }
                        catch (Exception ex)
                        {
                            // Unlike the other actions, which add only ex.Message, this one puts
                            // the full exception text, stack trace included, into ModelState.
                            ModelState.AddModelError("", ex.ToString());
                        }
                    }
                }
            }
            else
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.EnterProjectName));
            }
            return View(compProject);
        }

        /// <summary>
        /// Works in two modes. With relatedContacts, a comma-separated id list, it builds unsaved
        /// preview rows with ProjectId -1. Otherwise it pages the stored contact links of
        /// projectId.
        /// </summary>
        public ActionResult ListProjectContacts(int? projectId, string relatedContacts = null, int page = 1, int pageSize = 10)
        {
            string query = String.Empty;

            PageOf<BELRORA_ProjectContactEntity> pageOf = new PageOf<BELRORA_ProjectContactEntity>();


            if (relatedContacts != null)
            {
                string ids = String.Empty;

                List<int> idList = new List<int>();
                // Parts that do not parse as integers are skipped. For example, "3,x,7" yields 3
                // and 7, and only the parsed numbers are joined back into the query text.
                foreach (string part in relatedContacts.Split(','))
                {
                    int parsedId;
                    if (Int32.TryParse(part, out parsedId))
                        idList.Add(parsedId);
                }

                // An empty list falls back to -1, so the clause becomes "in (-1)" instead of an
                // empty "in ()".
                if (idList.Count > 0)
                    ids = String.Join(",", idList);
                else
                    ids = "-1";


                query = " from ContactEntity where Code in (" + ids + ")";

                // All matching contacts are loaded and wrapped as project contact rows whose
                // ContactId and Contact come from each contact.
                List<BELRORA_ProjectContactEntity> list = CRMCommonDAO.PageOf<ContactEntity>(query, null, 1, Int32.MaxValue)
                                                                        .PageOfResults.ToList()
                                                                        .Select(m => new BELRORA_ProjectContactEntity() { ContactId = m.Code, Contact = m, ProjectId = -1 }).ToList();

                // page and pageSize are only copied onto the result, not applied, so the whole
                // preview list comes back as one page with Total equal to its count.
                pageOf.PageOfResults = list;
                pageOf.PageNumber = page;
                pageOf.PageSize = pageSize;
                pageOf.Total = list.Count();

                // Preview rows are always editable.
                ViewBag.Editable = true;
            }
            else
            {
                query = "from BELRORA_ProjectContactEntity where ProjectId = " + projectId;

                pageOf = CRMCommonDAO.PageOf<BELRORA_ProjectContactEntity>(query, null, page, pageSize);

                // projectId.Value is read here, so this branch needs projectId whenever
                // relatedContacts is null; without it, an InvalidOperationException is thrown.
                BELRORA_ProjectEntity project = BaseDAO.Get<BELRORA_ProjectEntity>(projectId.Value);

                // Contacts can be changed only while the project is Open,
                // Won_TransferProcessWillStart or Won_DeliveryAddressWaiting.
                bool editable = (project.Status == BELRORA_ProjectStatusEnum.Open ||
                                project.Status == BELRORA_ProjectStatusEnum.Won_TransferProcessWillStart ||
                                project.Status == BELRORA_ProjectStatusEnum.Won_DeliveryAddressWaiting) ? true : false;

                ViewBag.Editable = editable;
            }

            return View(pageOf);
        }


        public ActionResult AddProjectContact(int contactId, int projectId)
        {
            try
            {
                // Saves the link directly through BaseDAO, without an NTransaction; any exception
                // from Save produces success = false.
                BELRORA_ProjectContactEntity projectContact = new BELRORA_ProjectContactEntity();
                projectContact.ContactId = contactId;
                projectContact.ProjectId = projectId;

                BaseDAO.Save(projectContact);

                // AllowGet is needed because MVC refuses to return JSON to a GET request unless it
                // is explicitly allowed.
                return new JsonResult { Data = new { success = true }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
            catch { }
            return new JsonResult { Data = new { success = false }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }


        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteProjectContact(int contactId, int projectId)
        {
            using (NPersister session = new NPersister())
            {
                try
                {
                    // One bulk delete removes every link row matching both ids, then the session
                    // commits. The affected row count is not checked, so deleting a link that does
                    // not exist still reports success.
                    string query = "delete from BELRORA_ProjectContactEntity where ContactId=" + contactId + " and ProjectId=" + projectId;

                    session.CreateQuery(query).ExecuteUpdate();
                    session.Commit();

                    return new JsonResult { Data = new { success = true }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
                }
                catch { }
                return new JsonResult { Data = new { success = false }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
        }

        public ActionResult AddProjectRival(int projectId, string firm, string product, double? price)
        {
            try
            {
                BELRORA_ProjectRivalEntity projectRival = new BELRORA_ProjectRivalEntity();
                projectRival.ProjectId = projectId;
                projectRival.Name = firm;
                projectRival.RivalProductName = product;
                // A missing price is stored as 0. The generated Code is returned so that the
                // caller can later pass it to DeleteProjectRival.
                projectRival.RivalPrice = price ?? 0;
                
                BaseDAO.Save(projectRival);

                return new JsonResult { Data = new { success = true, projectRivalId = projectRival.Code }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
            catch { }
            return new JsonResult { Data = new { success = false }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteProjectRival(int rivalId)
        {
            using (NPersister session = new NPersister())
            {
                try
                {
                    // Deletes by the rival's Code alone; the project is not part of the condition.
                    string query = "delete from BELRORA_ProjectRivalEntity where Code=" + rivalId;

                    session.CreateQuery(query).ExecuteUpdate();
                    session.Commit();

                    return new JsonResult { Data = new { success = true }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
                }
                catch { }
                return new JsonResult { Data = new { success = false }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
        }

        public ActionResult AddProjectProduct(int projectId, BELRORA_ProjectProductEntity projectProduct)
        {
            try
            {
                // The product line is bound from the request and attached to projectId before
                // saving, and its generated Code is returned to the caller.
                projectProduct.ProjectId = projectId;
                
                BaseDAO.Save(projectProduct);

                return new JsonResult { Data = new { success = true, projectProductId = projectProduct.Code }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
            catch { }
            return new JsonResult { Data = new { success = false }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteProjectProduct(int projectProductId)
        {
            using (NPersister session = new NPersister())
            {
                try
                {
                    // Deletes a single product line by its Code. The project's stored totals, if
                    // any, are not touched here.
                    string query = "delete from BELRORA_ProjectProductEntity where Code=" + projectProductId;

                    session.CreateQuery(query).ExecuteUpdate();
                    session.Commit();

                    return new JsonResult { Data = new { success = true }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
                }
                catch { }
                return new JsonResult { Data = new { success = false }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
        }

        public ActionResult UpdateProjectProduct(int projectId, BELRORA_ProjectProductEntity projectProduct)
        {
            try
            {
                // Binding works as in AddProjectProduct, but Update writes over the existing row
                // identified by the bound Code.
                projectProduct.ProjectId = projectId;

                BaseDAO.Update(projectProduct);

                return new JsonResult { Data = new { success = true, projectProductId = projectProduct.Code }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
            catch { }
            return new JsonResult { Data = new { success = false }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        [HttpPost]
        public ActionResult CloseProject(BELRORA_ProjectCompositeEntity compProject, WinLoseReasonEnum winLose)
        {
            BELRORA_ProjectEntity project = compProject.Project;

            if (project.Name.Assigned())
            {
                using(NTransaction nt = NTransaction.BeginTransaction())
                {
                    try
                    {
                        string redirectUrl = String.Empty;

                        // Won moves the project to Won_TransferProcessWillStart and returns to its
                        // edit page. Any other winLose value marks it Lost and goes to Index with
                        // operationType "selectLoseReason".
                        if (winLose == WinLoseReasonEnum.Won)
                        {
                            project.StatusByte = BELRORA_ProjectStatusEnum.Won_TransferProcessWillStart.ToByte();

                            redirectUrl = Url.Action("EditProjectRequest", "../Quataza/Project", new { projectId = project.Code });
                            
                        }
                        else
                        {
                            project.StatusByte = BELRORA_ProjectStatusEnum.Lost.ToByte();
                            
                            redirectUrl = Url.Action("Index", "../Quataza/Project", new { projectId = project.Code, operationType = "selectLoseReason" });
                        }

                        // A changed reseller also reprices the product lines here, but unlike the
                        // edit post no new project code is issued.
                        if (project.OldResellerId != project.ResellerId)
                        {
                            RecalculateProductValues(project);
                            AddWarningNotification("Bayi değiştiğinden ürün değerleri tekrar hesaplanacak.");
                        }

                        BaseDAO.Update(project);

                        nt.Commit();

                        return Redirect(redirectUrl);
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }
            else
            {
                ModelState.Clear();

                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.EnterProjectName));
            }

            // Errors redisplay the edit view by name with the posted composite.
            return View("EditProjectRequest", compProject);
        }

        [HttpPost]
        public ActionResult ApproveProject(BELRORA_ProjectCompositeEntity compProject, bool isApproved)
        {
            BELRORA_ProjectEntity project = compProject.Project;

            // ValidateTransferStartEntity clears ModelState and then fills it, so IsValid below
            // reflects only those checks.
            ValidateTransferStartEntity(project);

            if (ModelState.IsValid)
            {
                using (NTransaction nt = NTransaction.BeginTransaction())
                {
                    try
                    {
                        string redirectUrl = Url.Action("Index", "../Quataza/Project");

                        // Approval sets Won_OnSalesSupport and stamps ApprovalDate with local
                        // time; rejection sets Won_Rejected and leaves ApprovalDate as posted.
                        if (isApproved)
                        {
                            project.StatusByte = BELRORA_ProjectStatusEnum.Won_OnSalesSupport.ToByte();
                            project.ApprovalDate = DateTime.Now;
                        }
                        else
                        {
                            project.StatusByte = BELRORA_ProjectStatusEnum.Won_Rejected.ToByte();
                        }


                        BaseDAO.Update(project);

                        nt.Commit();

                        return Redirect(redirectUrl);
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }
            
            return View("EditProjectRequest", compProject);
        }

        [HttpPost]
        public ActionResult StartTransfer(BELRORA_ProjectCompositeEntity compProject)
        {
            BELRORA_ProjectEntity project = compProject.Project;

            ValidateTransferStartEntity(project);

            if (ModelState.IsValid)
            {
                using (NTransaction nt = NTransaction.BeginTransaction())
                {
                    try
                    {
                        string redirectUrl = Url.Action("Index", "../Quataza/Project");

                        // The delivery address branching matches the edit post. Because validation
                        // has passed, there is either a complete new address or a sub-reseller, so
                        // one of these branches always sets a status.
                        if (project.isNewDeliveryAddress == true)
                        {
                            if (project.NewDeliveryAddress.AddressCode.NotAssigned())
                            {
                                BaseDAO.Save(project.NewDeliveryAddress);
                                project.NewDeliveryAddressId = project.NewDeliveryAddress.Code;
                                project.StatusByte = BELRORA_ProjectStatusEnum.Won_DeliveryAddressWaiting.ToByte();
                            }
                            else
                            {
                                BaseDAO.Update(project.NewDeliveryAddress);
                                project.StatusByte = BELRORA_ProjectStatusEnum.Won_SalesManagerApprovalWaiting.ToByte();
                            }
                        }
                        else if (project.SubResellerId.Assigned())
                        {
                            project.StatusByte = BELRORA_ProjectStatusEnum.Won_SalesManagerApprovalWaiting.ToByte();
                        }

                        if (project.OldResellerId != project.ResellerId)
                        {
                            RecalculateProductValues(project);
                            AddWarningNotification("Bayi değiştiğinden ürün değerleri tekrar hesaplanacak.");
                        }

                        BaseDAO.Update(project);

                        nt.Commit();

                        return Redirect(redirectUrl);
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }

            return View("EditProjectRequest", compProject);
        }

        [HttpPost]
        public ActionResult TransferToSAP(BELRORA_ProjectCompositeEntity compProject)
        {
            BELRORA_ProjectEntity project = compProject.Project;

            ValidateTransferStartEntity(project);

            if (ModelState.IsValid)
            {
                using (NTransaction nt = NTransaction.BeginTransaction())
                {
                    try
                    {
                        string redirectUrl = Url.Action("Index", "../Quataza/Project");

                        // Only StatusByte changes here, to Won_ApprovedSAPTransferWaiting, yet the
                        // same full validation as the transfer start must pass first.
                        project.StatusByte = BELRORA_ProjectStatusEnum.Won_ApprovedSAPTransferWaiting.ToByte();


                        BaseDAO.Update(project);

                        nt.Commit();

                        return Redirect(redirectUrl);
                    }
                    catch (Exception ex)
                    {
                        ModelState.AddModelError("", ex.Message);
                    }
                }
            }

            return View("EditProjectRequest", compProject);
        }

        public ActionResult SelectLoseReason(int projectId)
        {
            // Only Code is set, so the view receives an otherwise empty project that carries the
            // id.
            BELRORA_ProjectEntity project = new BELRORA_ProjectEntity();
            project.Code = projectId;
            return View(project);
        }

        [HttpPost]
        public ActionResult SelectLoseReason(BELRORA_ProjectEntity project)
        {
            // The post returns the bound project to the same view without saving anything.
            return View(project);
        }

        #region Project Visits

        public ActionResult ListProjectVisits(int projectId)
        {
            // Page 1 with a size of 15 is fixed, so at most 15 visits are listed.
            string query = "from BELRORA_ResellerCustomerVisitListEntity where ProjectId = " + projectId;

            PageOf<BELRORA_ResellerCustomerVisitListEntity> pageOf = CRMCommonDAO.PageOf<BELRORA_ResellerCustomerVisitListEntity>(query, null, 1, 15);

            ViewBag.ProjectId = projectId;

            return View(pageOf);
        }

        #endregion

        #region Project Grid

        public ActionResult ListProjects(string gridName, string statusList, bool showExtFields = true, int page = 1, int pageSize = 10)
        {
            // CRMRouteDataList parses the status text into enum values, and each value becomes a
            // StatusByte equality joined with "or". For example, two states give " where
            // StatusByte = a or StatusByte = b".
            List<BELRORA_ProjectStatusEnum> states = CRMRouteDataList<BELRORA_ProjectStatusEnum>.ParseEnum(statusList);

            string query = "from BELRORA_ProjectEntity";
            // With a null statusList, or one that yields no states, no where clause is added and
            // every project is listed.
            if (statusList != null)
            {
                int i = 0;
                foreach (BELRORA_ProjectStatusEnum state in states)
                {
                    if (i == 0)
                        query += " where";
                    else
                        query += " or";
                    query += " StatusByte = " + state.ToByte();
                    i++;
                }
            }

            PageOf<BELRORA_ProjectEntity> pageOf = CRMCommonDAO.PageOf<BELRORA_ProjectEntity>(query, null, page, pageSize);

            // The grid name, status list and flag go back with the page, so the view has the same
            // inputs it was called with.
            BELRORA_CompositeGridEntity composite = new BELRORA_CompositeGridEntity();
            composite.GridName = gridName;
            composite.StatusList = statusList;
            composite.ShowExtFields = showExtFields;
            composite.PageOf = pageOf;

            return View(composite);
        }

        #endregion

        #region Private Methods

        private void ValidateTransferStartEntity(BELRORA_ProjectEntity project)
        {
            // Clears ModelState and then adds one error per missing field: name, reseller, start
            // date, end date, and either a complete new delivery address or a sub-reseller.
            // Callers read ModelState.IsValid afterwards, so binding errors are discarded.
            ModelState.Clear();

            if (project.Name.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.EnterProjectName));
            }

            if (project.ResellerId.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.PleaseSelectReseller));
            }


            if (project.StartDate.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.NotFilledStartDate));
            }

            if (project.EndDate.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.NotFilledEndDate));
            }

            if (project.isNewDeliveryAddress == true)
            {
                ValidateNewDeliveryAddress(project.NewDeliveryAddress);
            }
            else if (project.SubResellerId.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.PleaseSelectSubReseller));
            }
        }

        private void ValidateNewDeliveryAddress(BELRORA_DeliveryAddressEntity deliveryAddress)
        {
            // All six address fields must be filled, and any gap adds one combined message. City
            // and District are checked through their Code.
            if (deliveryAddress.Name.NotAssigned() ||
                deliveryAddress.AuthorizedPerson.NotAssigned() ||
                deliveryAddress.City.Code.NotAssigned() ||
                deliveryAddress.District.Code.NotAssigned() ||
                deliveryAddress.Phone.NotAssigned() ||
                deliveryAddress.Address.NotAssigned())
            {
                ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.AllNewDeliveryFormInformationsMustBeFilled));
                return;
            }
        }

        private void RecalculateProductValues(BELRORA_ProjectEntity project)
        {
            using (NPersister np = new NPersister())
            {
                // The project is read only for its Code, ResellerId and IsEtics, and it is not
                // updated here.
                int projectCode = project.Code;
                int? resellerId = project.ResellerId;
                // A HomeController instance is created just to call its GetProduct method for
                // pricing.
                HomeController home = new HomeController();
                string query = "from BELRORA_ProjectProductEntity where ProjectId = " + projectCode;

                // Loads every stored product line of the project, using Int32.MaxValue as the page
                // size.
                List<BELRORA_ProjectProductEntity> pproducts = CRMCommonDAO.PageOf<BELRORA_ProjectProductEntity>(query, null, 1, Int32.MaxValue).PageOfResults.ToList();
                BELRORA_ProductCompositeEntity productCompEntity = null;


                foreach (BELRORA_ProjectProductEntity pproduct in pproducts)
                {
                    // GetProduct returns the list price and standard discount for this reseller.
                    // IsEtics == true turns a null flag into false.
                    productCompEntity = home.GetProduct(pproduct.Product.Code, resellerId, project.IsEtics == true);

                    // .Value throws if either price field comes back empty, and the exception
                    // reaches the calling action's catch.
                    pproduct.UnitPrice = productCompEntity.Product.ListPrice.Value;
                    pproduct.StandardDiscount = productCompEntity.StandardDiscount.Value;
                    // For example, a list price of 200 with a 15 discount gives 200 * (100 - 15) /
                    // 100 = 170, and a quantity of 4 then gives an expected amount of 680.
                    pproduct.UnitSalesPrice = pproduct.UnitPrice * (100 - pproduct.StandardDiscount) / 100;
                    pproduct.ExpectedSalesAmount = pproduct.UnitSalesPrice.Value * pproduct.Quantity;


                    np.Update(pproduct);
                    // Each line is updated in this session, and its parent project is evicted so
                    // that this session does not also track the project the caller updates
                    // separately.
                    np.Evict(pproduct.Project);
                }

                // The repriced lines are written by a single Flush at the end of the loop.
                np.Flush();
            }
        }
        #endregion
    }
}
