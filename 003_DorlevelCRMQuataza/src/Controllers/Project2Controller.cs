/*
 * Serves the MVC actions for master projects and their child projects. It covers creating and
 * editing a master with its product groups, rivals and contacts, creating and editing a project
 * with its product lines, and moving a project through its won statuses with notification mail.
 * Child rows are kept in per-user session lists until the parent is saved: three HttpContext
 * session keys hold the master details, and a SessionManager list keyed by SessionGuid holds the
 * project products. The grid actions read these lists and the Save/Delete actions edit them. The
 * GET New/Edit actions clear and refill the lists, so they must run before the grids and detail
 * saves for the page being shown. Writes run inside an NTransaction that is committed or rolled
 * back; mail goes out only after the commit, and errors come back as JSON notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Main.Controllers;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Utils.Object;
using Dorlevel.CRM.Configurator;
using Dorlevel.Framework.Utils;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Common;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.Business;
using Dorlevel.Common.Products.WebUI;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.BusinessLogic;
using Dorlevel.CRM.Quataza.Lib;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Web.Mvc;
using static Dorlevel.CRM.Resource.LangTranslator;

namespace Dorlevel.CRM.Quataza.Controllers
{
    /// <summary>
    /// Most actions pair a GET that prepares a view with a POST that validates through a Dto. The
    /// POST then writes inside a transaction and answers with either a redirect or the model plus
    /// the Dto's notifications as JSON.
    /// </summary>
    public class Project2Controller : CRM2Controller
    {
        #region Project
        /// <summary>
        /// Landing page that only hands operationType to the view through ViewBag, plus projectId
        /// when one is given.
        /// </summary>
        public ActionResult Index(int? projectId, string operationType = "")
        {
            ViewBag.OperationType = operationType;
            // ViewBag.ProjectId stays unset when no id is passed, so the view can test whether it
            // exists.
            if (projectId.HasValue)
            {
                ViewBag.ProjectId = projectId.Value;
            }
            return View();
        }

        /// <summary>
        /// Clearing the three session lists first stops product groups, rivals or contacts left
        /// over from an earlier edit from being saved with the new master.
        /// </summary>
        public ActionResult NewMasterProject()
        {
            ProductGroups.Clear();
            ProjectRivals.Clear();
            ProjectContacts.Clear();
            BELRORA_ProjectMasterEntity project = new BELRORA_ProjectMasterEntity();
            project.StructureType = BELRORA_ProjectStructureTypeEnum.NewProject;
            project.Status = BELRORA_MasterProjectStatusEnum.Open;
            project.PartyId = LogonDetail.Current.PartyId;
            // The Party entity is loaded next to PartyId so the view gets the owner itself and not
            // just its id.
            project.Party = BaseDAO.Get<PartyEntity>(LogonDetail.Current.PartyId);
            return NView(project);
        }

        /// <summary>
        /// The posted form carries only the master fields. The detail rows come from the session
        /// lists filled by SaveProjectProductGroup, SaveRival and SaveContact, copied with ToList
        /// into the model before validation.
        /// </summary>
        [HttpPost]
        public ActionResult NewMasterProject(BELRORA_ProjectMasterEntity model)
        {
            model.ProjectProductGroupList = ProductGroups.ToList();
            model.ProjectRivalList = ProjectRivals.ToList();
            model.ProjectContactList = ProjectContacts.ToList();
            BELRORA_ProjectMasterDto dto = new BELRORA_ProjectMasterDto { ProjectMaster = model };
            // Validation runs on the master with its attached lists. On failure nothing is written
            // and the notifications are returned as JSON with the model.
            if (dto.Validate())
            {
                using (var transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        // The details need the generated Code as their ProjectId, so the master is
                        // saved first. If Code is then unset or not positive, the details are
                        // skipped but the master is still committed.
                        BaseDAO.Save(model);
                        if (model.Code.Assigned() && model.Code > 0)
                        {
                            int projectId = model.Code;
                            foreach (BELRORA_ProjectProductGroupEntity detailEntity in model.ProjectProductGroupList)
                            {
                                detailEntity.ProjectId = projectId;
                                BaseDAO.Save(detailEntity);
                            }
                            foreach (BELRORA_ProjectRivalEntity detailEntity in model.ProjectRivalList)
                            {
                                detailEntity.ProjectId = projectId;
                                BaseDAO.Save(detailEntity);
                            }
                            foreach (BELRORA_ProjectContactEntity detailEntity in model.ProjectContactList)
                            {
                                detailEntity.ProjectId = projectId;
                                BaseDAO.Save(detailEntity);
                            }
                        }
                        transaction.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/Project2"));
                    }
                    catch (Exception ex)
                    {
                        // An exception from any save undoes the master and every detail row
                        // written so far, and its message becomes a notification in the JSON
                        // reply.
                        transaction.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }
            return NJson(model, dto.Notifications);
        }

        /// <summary>
        /// Loads master id and rebuilds the three session lists from its stored rows, so later grid
        /// reads and detail saves work on this project's rows.
        /// </summary>
        public ActionResult EditMasterProject(int id, bool fromVisit = false)
        {
            BELRORA_ProjectMasterEntity project = BaseDAO.Get<BELRORA_ProjectMasterEntity>(id);
            ProductGroups.Clear();
            ProjectRivals.Clear();
            ProjectContacts.Clear();

            // Each detail table is queried through PageOf with an HQL filter on ProjectId, and the
            // results are attached to the entity.
            string projectProductGroupCriteria = @"from BELRORA_ProjectProductGroupEntity where ProjectId = " + id;
            project.ProjectProductGroupList = CRMCommonDAO.PageOf<BELRORA_ProjectProductGroupEntity>(projectProductGroupCriteria).PageOfResults.ToList();

            string projectRivalCriteria = @"from BELRORA_ProjectRivalEntity where ProjectId = " + id;
            project.ProjectRivalList = CRMCommonDAO.PageOf<BELRORA_ProjectRivalEntity>(projectRivalCriteria).PageOfResults.ToList();

            string projectContactCriteria = @"from BELRORA_ProjectContactEntity where ProjectId = " + id;
            project.ProjectContactList = CRMCommonDAO.PageOf<BELRORA_ProjectContactEntity>(projectContactCriteria).PageOfResults.ToList();


            if (project.Assigned())
            {
                // RecordPosition numbers the rows of each list 1, 2, 3 in load order. These
                // numbers are the keys that SessionUpdateAction, GetNextRecordPosition and the
                // Delete actions use to find a session row; for example, three stored rivals get
                // 1..3, and the next rival added gets 4.
                int recordPosition = 1;
                foreach (BELRORA_ProjectProductGroupEntity item in project.ProjectProductGroupList)
                {
                    item.RecordPosition = recordPosition;
                    ProductGroups.Add(item);
                    recordPosition++;
                }

                recordPosition = 1;
                foreach (BELRORA_ProjectRivalEntity item in project.ProjectRivalList)
                {
                    item.RecordPosition = recordPosition;
                    ProjectRivals.Add(item);
                    recordPosition++;
                }

                recordPosition = 1;
                foreach (BELRORA_ProjectContactEntity item in project.ProjectContactList)
                {
                    item.RecordPosition = recordPosition;
                    ProjectContacts.Add(item);
                    recordPosition++;
                }
            }

            // The ProjectProductGroup, ProjectRival and ProjectContact sub-entities get the master
            // id. A detail posted from them then carries ProjectId > 0, which in the Save actions
            // means writing to the database at once rather than only to the session.
            project.ProjectProductGroup.ProjectId = id;
            project.ProjectRival.ProjectId = id;
            project.ProjectContact.ProjectId = id;

            // FromVisit is only passed through to the view.
            ViewBag.FromVisit = fromVisit;
            return NView(project);
        }

        /// <summary>
        /// Updates only the master row. On this page, detail rows were already written one by one
        /// by the Save/Delete actions because their ProjectId was set.
        /// </summary>
        [HttpPost]
        public ActionResult EditMasterProject(BELRORA_ProjectMasterEntity model)
        {
            BELRORA_ProjectMasterDto dto = new BELRORA_ProjectMasterDto { ProjectMaster = model };
            if (dto.Validate())
            {
                using (var transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        // A posted NewStatusByte replaces StatusByte before the update, so a
                        // status picked on the form overrides the stored one.
                        if (model.NewStatusByte.Assigned())
                            model.StatusByte = model.NewStatusByte.Value;

                        BaseDAO.Update(model);
                        transaction.Commit();

                        // A master now Lost gets a script that calls SelectLoseReason() instead of
                        // a redirect, so the client can ask for the reason. The status update is
                        // already committed at this point.
                        if (model.Status == BELRORA_MasterProjectStatusEnum.Lost)
                        {
                            return JavaScript("SelectLoseReason();");
                        }
                        return NRedirect(Url.Action("Index", "../Quataza/Project2"));
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }
            return NJson(model, dto.Notifications);
        }

        /// <summary>
        /// The status goes both into ViewBag and into the model's Status, so the view has it for
        /// the grid's filter.
        /// </summary>
        public ActionResult ListMasterProjects(BELRORA_MasterProjectStatusEnum status)
        {
            ViewBag.Status = status;
            BELRORA_ProjectMasterEntity model = new BELRORA_ProjectMasterEntity { Status = status };
            return NView(model);
        }

        /// <summary>
        /// Grid data source: the command argument is replaced by one parsed from the query string,
        /// and a StatusByte equality filter for the requested status is added.
        /// </summary>
        public ActionResult _GetMasterProjects(NGridCommand command, BELRORA_MasterProjectStatusEnum status)
        {
            command = NGridCommand.Parse(Request.QueryString);
            command.AddFilter("StatusByte", NFilterOperator.Equals,status.ToByte());

            var cd = this.GetHqlString<BELRORA_ProjectMasterEntity>(command);
            // Users in either of the two named party groups get AddPartyFilter applied to the
            // criteria. All other users get no party restriction.
            List<string> groups = AccessConfigurator.GetStrPartyGroupList();
            if (groups.Contains("Satış Temsilcisi") || groups.Contains("Satış Bölge Müdürü"))
            {
                cd.AddPartyFilter();
            }
            // Without a grid sort, results come newest first by InsertDate.
            if (command.SortDescriptors.Count == 0)
            {
                cd.Criteria += @" order by InsertDate desc";
            }
            var result = CRMCommonDAO.PageOf<BELRORA_ProjectMasterEntity>(cd.Criteria, cd.Parameters, command.Page, command.PageSize);
            return NJson(result.ToDataOf());
        }

        #endregion

        #region Project Master - Projects
        /// <summary>
        /// Prefills a new project from its master. Builder and reseller are copied, status is Open,
        /// the owner is the logged-on party, RequestDate is now and IsEtics starts false.
        /// </summary>
        public ActionResult NewProject(int masterProjectId)
        {
            BELRORA_ProjectCompositeEntity project = new BELRORA_ProjectCompositeEntity();
            project.Project.MasterProjectId = masterProjectId;
            BELRORA_ProjectMasterEntity projectMaster = BaseDAO.Get<BELRORA_ProjectMasterEntity>(masterProjectId);
            project.Project.MasterProject = projectMaster;
            project.Project.Builder = projectMaster.Builder;
            project.Project.ResellerId = projectMaster.ResellerId;
            project.Project.Reseller = projectMaster.Reseller;
            project.Project.Status = BELRORA_ProjectStatusEnum.Open;
            project.Project.PartyId = LogonDetail.Current.PartyId;
            project.Project.Party = BaseDAO.Get<PartyEntity>(LogonDetail.Current.PartyId);
            project.Project.RequestDate = DateTime.Now;
            project.Project.IsEtics = false;

            ViewBag.ConfirmQuestion = CrmLangTranslate(LangCRMCustomization._0KaydetmekIstediginizdenEminMisiniz);

            // Creates and empties the project-product session list, so lines from a previously
            // opened project do not carry over. The products grid and SaveProjectProduct work on
            // this list.
            SessionManager mgr = new SessionManager(SessionGuid);
            mgr.CreateAndClearSession<BELRORA_ProjectProductEntity>("_SM_BELRORA_PROJECTPRODUCT");
            return NView(project);
        }

        /// <summary>
        /// Products entered in the grid before the first save exist only in the session list. They
        /// are read back here to be saved with the project.
        /// </summary>
        [HttpPost]
        public ActionResult NewProject(BELRORA_ProjectCompositeEntity model)
        {
            model.ProjectProductList = new SessionManager(SessionGuid).GetSessionAsList<BELRORA_ProjectProductEntity>("_SM_BELRORA_PROJECTPRODUCT").ToList();
            BELRORA_ProjectCompositeDto dto = new BELRORA_ProjectCompositeDto { CompositeProject = model };
            if (dto.Validate())
            {
                using (var transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        BELRORA_ProjectEntity project = model.Project;
                        // isNewDeliveryAddress is a nullable form flag; an unset value becomes
                        // false before the save.
                        if (model.Project.isNewDeliveryAddress.NotAssigned())
                        {
                            model.Project.isNewDeliveryAddress = false;
                        }

                        // A project code is drawn from the reseller's number sequence only when a
                        // reseller is chosen. Without one the project is saved with no code, and
                        // the EditProject POST assigns one once a reseller is set.
                        if (project.ResellerId != null)
                            project.ProjectCode = WNumberGenerator.GetNextProjectNumber(project.ResellerId.Value);
                        // Both Status and StatusByte are set, replacing the Open status prefilled
                        // by the GET. RequestDate is also reset to the moment of saving.
                        project.Status = BELRORA_ProjectStatusEnum.Won_TransferProcessWillStart;
                        project.StatusByte = BELRORA_ProjectStatusEnum.Won_TransferProcessWillStart.ToByte();
                        project.RequestDate = DateTime.Now;
                        BaseDAO.Save(project);

                        // Product lines get the new project Code as ProjectId and are saved in the
                        // same transaction as the project.
                        if (project.Code.Assigned() && project.Code > 0)
                        {
                            int projectId = project.Code;
                            foreach (BELRORA_ProjectProductEntity productEntity in model.ProjectProductList)
                            {
                                productEntity.ProjectId = projectId;
                                BaseDAO.Save(productEntity);
                            }
                        }
                        transaction.Commit();
                        // Editing continues on the saved record through EditProject with its new
                        // id.
                        return NRedirect(Url.Action("EditProject", "../Quataza/Project2", new { id = project.Code }));
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        dto.AddError(ex.Message);

                    }
                }
            }
            return NJson(model, dto.Notifications);
        }

        /// <summary>
        /// Loads the project and rebuilds the product session list from its stored lines.
        /// </summary>
        public ActionResult EditProject(int id)
        {
            SessionManager mgr = new SessionManager(SessionGuid);
            mgr.CreateAndClearSession<BELRORA_ProjectProductEntity>("_SM_BELRORA_PROJECTPRODUCT");
            BELRORA_ProjectCompositeEntity project = new BELRORA_ProjectCompositeEntity();
            project.Project = BaseDAO.Get<BELRORA_ProjectEntity>(id);
            // isNewDeliveryAddress is derived here from whether NewDeliveryAddressId is present.
            if (project.Project.NewDeliveryAddressId.Assigned())
            {
                project.Project.isNewDeliveryAddress = true;
            }
            else
            {
                project.Project.isNewDeliveryAddress = false;
            }

            // OldResellerId keeps the reseller as loaded. The POST compares it with the posted
            // ResellerId to decide on repricing and a new project code, so the comparison works
            // only if the form posts it back unchanged.
            project.Project.OldResellerId = project.Project.ResellerId;

            string cd = @"from BELRORA_ProjectProductEntity where ProjectId = " + id;
            project.ProjectProductList = CRMCommonDAO.PageOf<BELRORA_ProjectProductEntity>(cd).PageOfResults.ToList();

            if (project.Project.Assigned())
            {
                // Lines get RecordPosition 1, 2, 3 in load order and are inserted into the
                // SessionManager list under the shared key.
                int recordPosition = 1;
                foreach (BELRORA_ProjectProductEntity item in project.ProjectProductList)
                {
                    item.RecordPosition = recordPosition;
                    mgr.SessionInsertAction<BELRORA_ProjectProductEntity>("_SM_BELRORA_PROJECTPRODUCT", item);
                    recordPosition++;
                }
            }

            // The ProjectProduct sub-entity gets the project id, so lines posted from it belong to
            // this project.
            project.ProjectProduct.ProjectId = id;

            return NView(project);
        }

        /// <summary>
        /// Saves an existing project. Depending on the posted data, it can reprice product lines,
        /// store or update a delivery address, change the status, draw a new project code and send
        /// mail.
        /// </summary>
        [HttpPost]
        public ActionResult EditProject(BELRORA_ProjectCompositeEntity model)
        {
            BELRORA_ProjectCompositeDto dto = new BELRORA_ProjectCompositeDto { CompositeProject = model };
            if (dto.Validate())
            {
                using (var transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        List<string> emails = new List<string>();
                        string emailBody = string.Empty;

                        // A changed reseller reprices the stored product lines before the project
                        // row is updated.
                        if (model.Project.OldResellerId != model.Project.ResellerId)
                        {
                            RecalculateProductValues(model.Project);
                        }

                        //isNewDeliveryAddress boolean validation
                        if (model.Project.isNewDeliveryAddress == true)
                        {
                            // A missing AddressCode means the address was typed in new, so it is
                            // inserted and its generated Code is linked to the project. An address
                            // with a code is updated in place instead.
                            if (model.Project.NewDeliveryAddress.AddressCode.NotAssigned())
                            {
                                BaseDAO.Save(model.Project.NewDeliveryAddress);
                                model.Project.NewDeliveryAddressId = model.Project.NewDeliveryAddress.Code;
                                // A project still at Won_TransferProcessWillStart keeps its
                                // status. Otherwise a new address moves it to
                                // Won_DeliveryAddressWaiting; only StatusByte is written.
                                if (model.Project.Status != BELRORA_ProjectStatusEnum.Won_TransferProcessWillStart)
                                {
                                    model.Project.StatusByte = BELRORA_ProjectStatusEnum.Won_DeliveryAddressWaiting.ToByte();
                                }
                            }
                            else
                            {
                                BaseDAO.Update(model.Project.NewDeliveryAddress);
                                // Updating an existing address on a project past
                                // Won_TransferProcessWillStart moves it to
                                // Won_SalesManagerApprovalWaiting and prepares the sales manager
                                // mail.
                                if (model.Project.Status != BELRORA_ProjectStatusEnum.Won_TransferProcessWillStart)
                                {
                                    model.Project.StatusByte = BELRORA_ProjectStatusEnum.Won_SalesManagerApprovalWaiting.ToByte();

                                    // Recipients are the mailbox addresses of every party in the
                                    // named group. The body is formatted from the names of the
                                    // owner party, reseller, sub-reseller, master project and
                                    // project.
                                    emails = AccessConfigurator.GetGroupParties("Satış Müdürü").Select(m => m.User.EmailForMailBox).ToList();
                                    emailBody = string.Format("{0} tarafından {1} müşterisi için {2} alt bayisi ile tanımlanmış olan {3} projesindeki {4} sözleşmesi onayınızı beklemektedir. İncelemek ve onaylamak için aşağıdaki linkten ilgili sözleşmeye ulaşabilirsiniz.", model.Project.Party.GetName(), model.Project.Reseller.GetName(), model.Project.SubReseller.GetName(), model.Project.MasterProject.GetName(), model.Project.GetName());
                                }
                            }
                        }

                        // A new code is drawn when the project has none yet but now has a
                        // reseller, or when the reseller changed. For example, moving from
                        // reseller 5 to reseller 7 gives a code from reseller 7's sequence.
                        if ((model.Project.ProjectCode.NotAssigned() && model.Project.ResellerId != null) || model.Project.ResellerId != model.Project.OldResellerId)
                        {
                            model.Project.ProjectCode = WNumberGenerator.GetNextProjectNumber(model.Project.ResellerId);
                        }

                        // With no reseller id, the Reseller reference is cleared too, so the
                        // entity does not keep a reseller object without an id.
                        if (model.Project.ResellerId.NotAssigned())
                        {
                            model.Project.Reseller = null;
                        }

                        BaseDAO.Update(model.Project);
                        transaction.Commit();

                        // Mail is sent only after the commit. SendMail does nothing when no
                        // recipients were collected, which is the case unless the existing-address
                        // branch ran.
                        SendMail(model.Project, emails, emailBody);

                        // Once a reseller is set and StatusByte is at or above the byte of
                        // Won_DeliveryAddressWaiting, the user goes back to the index; otherwise
                        // editing continues on the same project. This test depends on the byte
                        // order of the status enum.
                        if (model.Project.ResellerId != null && model.Project.StatusByte >= BELRORA_ProjectStatusEnum.Won_DeliveryAddressWaiting.ToByte())
                            return NRedirect(Url.Action("Index", "../Quataza/Project2"));
                        return NRedirect(Url.Action("EditProject", "../Quataza/Project2", new { id = model.Project.Code }));
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }

            return NJson(model, dto.Notifications);
        }

        /// <summary>
        /// Project Master statü transferi öncesinde proje bayi değiştirilmiş ise ürün grubu değerlerinin
        /// yeniden hesaplanması gerekmektedir.
        /// </summary>
        /// <param name="project">Proje bilgileri</param>
        private void RecalculateProductValues(BELRORA_ProjectEntity project)
        {
            // Repricing uses its own NPersister, flushed at the end, rather than BaseDAO.
            using (NPersister persister = new NPersister())
            {
                int projectId = project.Code;
                int? resellerId = project.ResellerId;

                HomeController hc = new HomeController();
                // proje ürünleri getir
                string cd = @"from BELRORA_ProjectProductEntity where ProjectId = " + projectId;
                // Only lines already stored in the database are repriced. Rows held only in the
                // session list are not touched here.
                List<BELRORA_ProjectProductEntity> projectProducts = CRMCommonDAO.PageOf<BELRORA_ProjectProductEntity>(cd).PageOfResults.ToList();

                foreach (BELRORA_ProjectProductEntity ppEntity in projectProducts)
                {
                    // List price and standard discount come from HomeController.GetProduct for the
                    // project's current reseller and its IsEtics flag, with null read as false.
                    BELRORA_ProductCompositeEntity composite = hc.GetProduct(ppEntity.Product.Code, resellerId, project.IsEtics.GetValueOrDefault());

                    ppEntity.UnitPrice = composite.Product.ListPrice.Value;
                    ppEntity.StandardDiscount = composite.StandardDiscount.Value;
                    // UnitSalesPrice is UnitPrice less StandardDiscount percent, and
                    // ExpectedSalesAmount is that price times Quantity. For example, 200 at 15
                    // gives 200 * 85 / 100 = 170, and 4 units give 680.
                    ppEntity.UnitSalesPrice = ppEntity.UnitPrice * (100 - ppEntity.StandardDiscount) / 100;
                    ppEntity.ExpectedSalesAmount = ppEntity.UnitSalesPrice.Value * ppEntity.Quantity;

                    persister.Update(ppEntity);
                    // Evicting the attached Project detaches it from this persister, so the flush
                    // writes the product lines and not the project the caller updates separately.
                    persister.Evict(ppEntity.Project);
                }
                persister.Flush();
            }
        }

        /// <summary>
        /// Only fills ViewBag for the grid view; statusList is handed on to _GetProjects.
        /// </summary>
        public ActionResult ListProjects(int masterProjectId, string gridName, string statusList, bool showExtFields = true)
        {
            ViewBag.GridName = gridName;
            ViewBag.StatusList = statusList;
            ViewBag.ShowExtFields = showExtFields;
            ViewBag.MasterProjectId = masterProjectId;
            ViewBag.StatusList = statusList;
            return NView();
        }

        public ActionResult _GetProjects(NGridCommand command, int masterProjectId, string statusList)
        {
            command = NGridCommand.Parse(Request.QueryString);
            // statusList is parsed into enum values, and each becomes a StatusByte equality test
            // joined with or inside parentheses and then combined with the master id. For example,
            // statuses with bytes 3 and 5 under master 12 give: from BELRORA_ProjectEntity where (
            // StatusByte = 3 or StatusByte = 5 ) and MasterProjectId = 12.
            List<BELRORA_ProjectStatusEnum> statusListEnums = CRMRouteDataList<BELRORA_ProjectStatusEnum>.ParseEnum(statusList);
            string criteria = @"from BELRORA_ProjectEntity";
            if (statusList != null)
            {
                int i = 0;
                foreach (BELRORA_ProjectStatusEnum stat in statusListEnums)
                {
                    if (i == 0)
                        criteria += @" where (";
                    else
                        criteria += @" or";
                    criteria += @" StatusByte = " + stat.ToByte();
                    i++;
                }
                criteria += @" ) and MasterProjectId = " + masterProjectId;
            }
            else
            {
                // Without a status list, every project of the master is returned.
                criteria += @" where MasterProjectId = " + masterProjectId;
            }

            // The parsed command supplies only Page and PageSize here; no grid filters or sorts
            // are applied to this query.
            var result = CRMCommonDAO.PageOf<BELRORA_ProjectEntity>(criteria, null, command.Page, command.PageSize);
            return NJson(result.ToDataOf());
        }

        /// <summary>
        /// Only passes the master id to the visits grid view.
        /// </summary>
        public ActionResult ListVisits(int masterProjectId)
        {
            ViewBag.MasterProjectId = masterProjectId;
            return NView();
        }

        public ActionResult _GetVisits(NGridCommand command, int masterProjectId)
        {
            command = NGridCommand.Parse(Request.QueryString);
            // Visits are matched on their ProjectId field against the master id.
            command.AddFilter("ProjectId", NFilterOperator.Equals, masterProjectId);
            if (command.SortDescriptors.Count == 0)
            {
                // Newest visits come first unless the grid sends its own sort.
                command.AddSort("InsertDate", NSortDirection.DESC);
            }
            var cd = this.GetHqlString<BELRORA_ResellerCustomerVisitListEntity>(command);
            var result = CRMCommonDAO.PageOf<BELRORA_ResellerCustomerVisitListEntity>(cd.Criteria, cd.Parameters, command.Page, command.PageSize);
            return NJson(result.ToDataOf());
        }

        /// <summary>
        /// Builds an entity carrying only Code, so the view's form can post the master id back with
        /// the chosen reason.
        /// </summary>
        public ActionResult SelectLoseReason(int projectId)
        {
            BELRORA_ProjectMasterEntity entity = new BELRORA_ProjectMasterEntity();
            entity.Code = projectId;
            return NView(entity);
        }

        /// <summary>
        /// Stores the chosen lose reason on a master. A reason id that is unset or not positive
        /// adds an error and leaves the database untouched.
        /// </summary>
        [HttpPost]
        public ActionResult SelectLoseReason(BELRORA_ProjectMasterEntity project)
        {
            BELRORA_ProjectMasterDto _dto = new BELRORA_ProjectMasterDto { ProjectMaster = project };
            if (project.LoseReasonId.Assigned() && project.LoseReasonId > 0)
            {
                using (NPersister persister = new NPersister())
                {
                    try
                    {
                        // An HQL bulk update writes only LoseReasonId. The rest of the master row,
                        // including the Lost status committed by EditMasterProject, stays as it
                        // is.
                        string cd = @"update BELRORA_ProjectMasterEntity set LoseReasonId = " + project.LoseReasonId + " where Code = " + project.Code;
                        persister.CreateQuery(cd).ExecuteUpdate();
                        persister.Commit();

                        // On success the client gets a script calling LoseReasonSelected().
                        return JavaScript("LoseReasonSelected();");
                    }
                    catch (Exception ex)
                    {
                        _dto.AddError(ex.Message);
                    }
                }
            }
            else
            {
                _dto.AddError("Kaybetme nedeni seçilmelidir.");
            }

            return NJson(project, _dto.Notifications);
        }

        /// <summary>
        /// Moves a project into the approval flow. It first runs ValidateTransferStartEntity, which
        /// requires the core fields, at least one stored product line, and either a complete new
        /// delivery address or a sub-reseller.
        /// </summary>
        [HttpPost]
        public ActionResult StartTransfer(BELRORA_ProjectCompositeEntity compProject)
        {
            BELRORA_ProjectCompositeDto _dto = new BELRORA_ProjectCompositeDto { CompositeProject = compProject };
            BELRORA_ProjectEntity project = compProject.Project;
            ValidateTransferStartEntity(_dto);

            if (_dto.IsValid)
            {
                using (var transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        List<string> emails = new List<string>();
                        string emailBody = string.Empty;
                        string returnUrl = Url.Action("Index", "../Quataza/Project2");

                        // A brand-new address is inserted and the project waits for
                        // delivery-address handling, with mail to the customer support group. An
                        // existing address is updated and the project waits for sales manager
                        // approval, with mail to the sales manager group.
                        if (project.isNewDeliveryAddress == true)
                        {
                            if (project.NewDeliveryAddress.AddressCode.NotAssigned())
                            {
                                BaseDAO.Save(project.NewDeliveryAddress);
                                project.NewDeliveryAddressId = project.NewDeliveryAddress.Code;
                                project.StatusByte = BELRORA_ProjectStatusEnum.Won_DeliveryAddressWaiting.ToByte();
                                emails = AccessConfigurator.GetGroupParties("Müşteri Destek").Select(m => m.User.EmailForMailBox).ToList();
                                emailBody = string.Format("{0} tarafından {1} müşterisi için tanımlanmış olan {2} projesindeki {3} sözleşmesi dahilinde yeni teslimat adresi kaydı yapılması gerekmektedir. Teslimat adresi kaydı yapmak ve onaylamak için aşağıdaki linkten ilgili sözleşmeye ulaşabilirsiniz.", project.Party.GetName(), project.Reseller.GetName(), project.MasterProject.GetName(), project.GetName());
                            }
                            else
                            {
                                BaseDAO.Update(project.NewDeliveryAddress);
                                project.StatusByte = BELRORA_ProjectStatusEnum.Won_SalesManagerApprovalWaiting.ToByte();

                                emails = AccessConfigurator.GetGroupParties("Satış Müdürü").Select(m => m.User.EmailForMailBox).ToList();
                                emailBody = string.Format("{0} tarafından {1} müşterisi için {2} alt bayisi ile tanımlanmış olan {3} projesindeki {4} sözleşmesi onayınızı beklemektedir. İncelemek ve onaylamak için aşağıdaki linkten ilgili sözleşmeye ulaşabilirsiniz.", project.Party.GetName(), project.Reseller.GetName(), project.SubReseller.GetName(), project.MasterProject.GetName(), project.GetName());
                            }
                        }
                        else
                        {
                            // On this path validation has already required a SubResellerId, and
                            // the project is set to wait for sales manager approval. The sales
                            // manager group is mailed in either case.
                            if (project.SubResellerId.Assigned())
                            {
                                project.StatusByte = BELRORA_ProjectStatusEnum.Won_SalesManagerApprovalWaiting.ToByte();
                            }

                            emails = AccessConfigurator.GetGroupParties("Satış Müdürü").Select(m => m.User.EmailForMailBox).ToList();
                            emailBody = string.Format("{0} tarafından {1} müşterisi için {2} alt bayisi ile tanımlanmış olan {3}  projesindeki {4} sözleşmesi onayınızı beklemektedir. İncelemek ve onaylamak için aşağıdaki linkten ilgili sözleşmeye ulaşabilirsiniz.", project.Party.GetName(), project.Reseller.GetName(), project.SubReseller.GetName(), project.MasterProject.GetName(), project.GetName());
                        }

                        // As in the EditProject POST, a changed reseller reprices the stored
                        // product lines before the project update.
                        if (project.OldResellerId != project.ResellerId)
                        {
                            RecalculateProductValues(project);
                        }
                        BaseDAO.Update(project);

                        // If the master is not yet Won, the master is reloaded by MasterProjectId
                        // and marked Won, in the same transaction as the project.
                        if (project.MasterProject.StatusByte != BELRORA_MasterProjectStatusEnum.Won.ToByte())
                        {
                            var master = BaseDAO.Get<BELRORA_ProjectMasterEntity>(project.MasterProjectId);
                            master.StatusByte = BELRORA_MasterProjectStatusEnum.Won.ToByte();
                            BaseDAO.Update(master);
                        }

                        // Commit first, then mail, then redirect to the index.
                        transaction.Commit();
                        SendMail(project, emails, emailBody);
                        return NRedirect(returnUrl);
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        _dto.AddError(ex.Message);
                    }
                }
            }
            return NJson(compProject, _dto.Notifications);
        }

        /// <summary>
        /// Runs the same validation, then only sets StatusByte to Won_ApprovedSAPTransferWaiting
        /// and updates the project. No mail is sent and no price or address handling takes place.
        /// </summary>
        [HttpPost]
        public ActionResult TransferToSAP(BELRORA_ProjectCompositeEntity compProject)
        {
            BELRORA_ProjectCompositeDto _dto = new BELRORA_ProjectCompositeDto { CompositeProject = compProject };
            BELRORA_ProjectEntity project = compProject.Project;
            ValidateTransferStartEntity(_dto);

            if (_dto.IsValid)
            {
                using (var transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        project.StatusByte = BELRORA_ProjectStatusEnum.Won_ApprovedSAPTransferWaiting.ToByte();
                        BaseDAO.Update(project);
                        transaction.Commit();

                        return NRedirect(Url.Action("Index", "../Quataza/Project2"));
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        _dto.AddError(ex.Message);
                    }
                }
            }

            return NJson(compProject, _dto.Notifications);
        }

        /// <summary>
        /// isApproved picks the branch. Approval sets Won_OnSalesSupport, stamps ApprovalDate and
        /// mails the sales support group. Rejection sets Won_Rejected and mails other recipients.
        /// </summary>
        [HttpPost]
        public ActionResult ApproveProject(BELRORA_ProjectCompositeEntity compProject, bool isApproved)
        {
            BELRORA_ProjectCompositeDto _dto = new BELRORA_ProjectCompositeDto { CompositeProject = compProject };
            BELRORA_ProjectEntity project = compProject.Project;
            ValidateTransferStartEntity(_dto);

            if (_dto.IsValid)
            {
                using (var transaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        List<string> emails = new List<string>();
                        string emailBody = string.Empty;
                        if (isApproved)
                        {
                            project.StatusByte = BELRORA_ProjectStatusEnum.Won_OnSalesSupport.ToByte();
                            project.ApprovalDate = DateTime.Now;

                            emails = AccessConfigurator.GetGroupParties("Satış Destek").Select(m => m.User.EmailForMailBox).ToList();
                            emailBody = string.Format("{0} tarafından {1} müşterisi için {2} alt bayisi ile tanımlanmış olan {3} projesindeki {4} sözleşmesi onaylanmış ve SAP'ye aktarımı beklemektedir. İncelemek ve SAP'ye aktarımı başlatmak için aşağıdaki linkten ilgili sözleşmeye ulaşabilirsiniz.", project.Party.GetName(), project.Reseller.GetName(), project.SubReseller.GetName(), project.MasterProject.GetName(), project.GetName());
                        }
                        else
                        {
                            project.StatusByte = BELRORA_ProjectStatusEnum.Won_Rejected.ToByte();

                            // The customer support group is added only when the project has a
                            // delivery address id, and the owner party's own mailbox is added when
                            // it has one.
                            if (project.NewDeliveryAddressId.Assigned())
                                emails = AccessConfigurator.GetGroupParties("Müşteri Destek").Select(m => m.User.EmailForMailBox).ToList();
                            // emails starts empty, so a rejection without a delivery address
                            // reaches only the owner, or nobody. With no recipients, SendMail
                            // sends nothing.
                            if (project.Party.EmailForMailBox.Assigned())
                                emails.Add(project.Party.EmailForMailBox);

                            emailBody = string.Format("{0} tarafından {1} müşterisi için {2} alt bayisi ile tanımlanmış olan {3} projesindeki {4} sözleşmesi reddedilmiştir. İncelemek için aşağıdaki linkten ilgili sözleşmeye ulaşabilirsiniz.", project.Party.GetName(), project.Reseller.GetName(), project.SubReseller.GetName(), project.MasterProject.GetName(), project.GetName());
                        }
                        BaseDAO.Update(project);
                        transaction.Commit();

                        SendMail(project, emails, emailBody);
                        return NRedirect(Url.Action("Index", "../Quataza/Project2"));
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        _dto.AddError(ex.Message);
                    }
                }
            }

            return NJson(compProject, _dto.Notifications);
        }

        /// <summary>
        /// Clears earlier notifications, so IsValid reflects only these checks. Each missing field
        /// adds its own error, so several can be reported in one reply.
        /// </summary>
        private void ValidateTransferStartEntity(BELRORA_ProjectCompositeDto projectDto)
        {
            projectDto.Notifications.Clear();
            BELRORA_ProjectEntity project = projectDto.CompositeProject.Project;
            // zorunlu alan kontrolleri
            // proje adı
            if (project.Name.NotAssigned())
                projectDto.AddError(CrmLangTranslate(LangCRMCustomization._0ProjeAdiBosOlamaz));

            // reseller
            if (project.ResellerId.NotAssigned())
                projectDto.AddError(CrmLangTranslate(LangCRMCustomization._0BaseCRMResellerBosOlamaz));

            // baslangic terminu
            if (project.StartDate.NotAssigned())
                projectDto.AddError(CrmLangTranslate(LangCRM._0StartEndDate_Start_Date_CannotBeEmpty));

            // bitis terminu
            if (project.EndDate.NotAssigned())
                projectDto.AddError(CrmLangTranslate(LangCRM._0StartEndDate_End_Date_CannotBeEmpty));

            // A single row is fetched (page 1, size 1) because only existence matters. The check
            // reads the database, so lines that exist only in the session list count as none.
            string detailQuery = @"from BELRORA_ProjectProductEntity where ProjectId = " + projectDto.CompositeProject.Project.Code;
            List<BELRORA_ProjectProductEntity> detailList = CRMCommonDAO.PageOf<BELRORA_ProjectProductEntity>(detailQuery, null, 1, 1).PageOfResults.ToList();

            if (detailList.Count() == 0)
                projectDto.AddError("En az 1 adet ürün girilmelidir.");

            // With a new delivery address, the address fields are required instead of a
            // sub-reseller.
            if (project.isNewDeliveryAddress == true) //yeni teslimat adresi girilecek ise
            {
                ValidateNewDeliveryAddress(projectDto);
            }
            else
            {
                if (project.SubResellerId.NotAssigned())
                    projectDto.AddError(CrmLangTranslate(LangCRMCustomization._0BaseCRMSubResellerBosOlamaz));
            }
        }

        /// <summary>
        /// Adds one shared error when any required address field is empty. City and District are
        /// checked through their Code, so both sub-entities must be present on the posted address.
        /// </summary>
        private void ValidateNewDeliveryAddress(BELRORA_ProjectCompositeDto projectDto)
        {
            BELRORA_DeliveryAddressEntity deliveryAddress = projectDto.CompositeProject.Project.NewDeliveryAddress;
            // zorunlu alan kontrolleri
            if (deliveryAddress.Name.NotAssigned() || deliveryAddress.AuthorizedPerson.NotAssigned() ||
                deliveryAddress.City.Code.NotAssigned() || deliveryAddress.District.Code.NotAssigned() || deliveryAddress.Phone.NotAssigned() || deliveryAddress.Address.NotAssigned())
            {
                projectDto.AddError(CrmLangTranslate(LangCRMCustomization._0ZorunluAlanlarBos));
            }
        }

        /// <summary>
        /// Sends one HTML mail to all collected recipients, from the logged-on account's mailbox
        /// and through that account's SMTP settings.
        /// </summary>
        public void SendMail(BELRORA_ProjectEntity project, List<string> recepientsEmails, string mailBody)
        {
            // An unset or empty recipient list means no mail at all.
            if (recepientsEmails.Assigned() && recepientsEmails.Count() > 0)
            {
                Dorlevel.Framework.Mail.Common.MailInfo m = new Dorlevel.Framework.Mail.Common.MailInfo();
                m.IsHtml = true;
                m.From = LogonDetail.Current.Account.EmailForMailBox;
                m.ToRecipients = recepientsEmails;
                m.Subject = "Sözleşme Bilgilendirme";

                string body = string.Empty;
                string link = string.Empty;
                // The link points to EditProject for this project under the configured static
                // domain name and is appended to mailBody in the HTML body.
                link = Dorlevel.Framework.Web.Configuration.NWebConfiguration.StaticDomainName + "/Quataza/Project2/EditProject?id=" + project.Code;
                body = $@"<html><body>{mailBody} <br> <br><a href=""{link}"">{CrmLangTranslate(LangCRM.Link)}</a></body></html>";

                m.Body = body;

                // SmtpPort and SmtpSsl fall back to 0 and false when unset. The stored password
                // passes through GetAes(false) before it is handed to the client.
                using (var smtp = WSmtpClient.New(WLogonDetail.Current.Account.SmtpHost, WLogonDetail.Current.Account.SmtpPort.GetValueOrDefault(),
                    WLogonDetail.Current.Account.SmtpUser, WLogonDetail.Current.Account.SmtpPass.GetAes(false),
                    WLogonDetail.Current.Account.SmtpSsl.GetValueOrDefault()))
                {
                    // Blank addresses are filtered out of the recipient array before sending.
                    smtp.Send(m.From, m.ToRecipients.Where(recipient => recipient.Assigned()).ToArray(), m.Subject, m.Body, null);
                }
            }
        }
        #endregion

        #region Product Groups
        /// <summary>
        /// Session-backed list of the master's product-group rows under a fixed key, shared by the
        /// master-project actions of the user's session. The getter stores a new empty list when
        /// the entry is missing, so callers get an empty list rather than nothing.
        /// </summary>
        private IList<BELRORA_ProjectProductGroupEntity> ProductGroups
        {
            get
            {
                object productGroups = System.Web.HttpContext.Current.Session["_ProjectProductGroups_"];
                if (productGroups.NotAssigned())
                {
                    productGroups = System.Web.HttpContext.Current.Session["_ProjectProductGroups_"] = new List<BELRORA_ProjectProductGroupEntity>();
                }
                return productGroups as IList<BELRORA_ProjectProductGroupEntity>;
            }
            set
            {
                System.Web.HttpContext.Current.Session["_ProjectProductGroups_"] = value;
            }
        }

        /// <summary>
        /// Paging and sorting of the in-memory session list are done by ToDataOf with the parsed
        /// command.
        /// </summary>
        public ActionResult _GetProjectProductGroups(NGridCommand command)
        {
            command = NGridCommand.Parse(Request.QueryString);
            DataOf<BELRORA_ProjectProductGroupEntity> result = ProductGroups.ToDataOf(command);
            return NJson(result);
        }

        /// <summary>
        /// Adds or edits a product-group row, writing to the session list and, for a saved master,
        /// to the database.
        /// </summary>
        [HttpPost]
        public ActionResult SaveProjectProductGroup(BELRORA_ProjectProductGroupEntity entity)
        {
            // The duplicate check by ProductGroupByte is applied only when adding a row
            // (RecordPosition <= 0), because an edited row would otherwise match itself.
            bool isExist = ProductGroups.Where(m => m.ProductGroupByte == entity.ProductGroupByte).ToList().Count() > 0;
            BELRORA_ProjectProductGroupDto dto = new BELRORA_ProjectProductGroupDto { ProductGroup = entity };
            dto.Validate();
            // The product group is checked as required on top of the Dto's own validation.
            if (entity.ProductGroupByte == null)
            {
                dto.AddError("Ürün grubu sahası zorunludur");
            }
            if (entity.RecordPosition <= 0)
            {
                if (isExist)
                {
                    dto.AddError("Bu ürün grubu zaten mevcut.");
                }
            }
            if (dto.IsValid)
            {
                // ProjectId 0 with no InsertUserId is a row for an unsaved master, kept only in
                // session. If it already has a RecordPosition it is replaced in place; otherwise
                // it is appended at the next position.
                if (entity.ProjectId == 0 && entity.InsertUserId.NotAssigned())
                {
                    if (entity.RecordPosition > 0)         // var olan kaayıt güncelleniyorsa
                    {
                        SessionUpdateAction<BELRORA_ProjectProductGroupEntity>(ProductGroups, entity);
                    }
                    else
                    {
                        entity.RecordPosition = GetNextRecordPosition(ProductGroups);
                        ProductGroups.Add(entity);
                    }
                }
                else if (entity.ProjectId > 0 && entity.InsertUserId.NotAssigned())
                {
                    BaseDAO.Save(entity);
                    entity.RecordPosition = GetNextRecordPosition(ProductGroups);
                    ProductGroups.Add(entity);
                }
                else if (entity.ProjectId > 0 && entity.InsertUserId.Assigned())
                {
                    BaseDAO.Update(entity);
                    SessionUpdateAction(ProductGroups, entity);
                }
            }
            return NJson(entity, dto.Notifications);
        }

        /// <summary>
        /// Rows with a positive ProjectId are also deleted from the database. The session row is
        /// then found by RecordPosition, which must match an existing row, or the [0] index throws.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteProjectProductGroup(BELRORA_ProjectProductGroupEntity entity)
        {
            if (entity.ProjectId.Assigned() && entity.ProjectId > 0)
                BaseDAO.Delete(entity);
            BELRORA_ProjectProductGroupEntity item = ProductGroups.Where(p => p.RecordPosition == entity.RecordPosition).ToList()[0];
            ProductGroups.Remove(item);
            return NJson(entity);
        }
        #endregion

        #region Rivals
        /// <summary>
        /// Session-backed rival list under its own key. It is built, read and filled the same way
        /// as ProductGroups.
        /// </summary>
        private IList<BELRORA_ProjectRivalEntity> ProjectRivals
        {
            get
            {
                object entities = System.Web.HttpContext.Current.Session["_ProjectRivals_"];
                if (entities.NotAssigned())
                {
                    entities = System.Web.HttpContext.Current.Session["_ProjectRivals_"] = new List<BELRORA_ProjectRivalEntity>();
                }
                return entities as IList<BELRORA_ProjectRivalEntity>;
            }
            set
            {
                System.Web.HttpContext.Current.Session["_ProjectRivals_"] = value;
            }
        }

        /// <summary>
        /// Grid source for rivals, paged and sorted in memory by ToDataOf.
        /// </summary>
        public ActionResult _GetRivals(NGridCommand command)
        {
            command = NGridCommand.Parse(Request.QueryString);
            DataOf<BELRORA_ProjectRivalEntity> result = ProjectRivals.ToDataOf(command);
            return NJson(result);
        }

        /// <summary>
        /// Through reflection on the named int property (RecordPosition by default), replaces every
        /// list item whose value equals the entity's with the entity itself, keeping the order. The
        /// list is rebuilt in place from a copy, so the same session list instance stays stored.
        /// For example, positions 1, 2, 3 with an entity at 2 give [old 1, entity, old 3]; with no
        /// match the contents stay the same.
        /// </summary>
        public void SessionUpdateAction<T>(IList<T> list, T entity, string updatePropertyName = "RecordPosition") where T : Dorlevel.Framework.Entity.NEntity
        {
            var projectEntities = list.ToList();
            list.Clear();
            int intProp = Convert.ToInt32(entity.GetType().GetProperty(updatePropertyName).GetValue(entity, null));
            foreach (T p in projectEntities)
            {
                int listEntityUpdatePropValue = Convert.ToInt32(p.GetType().GetProperty(updatePropertyName).GetValue(p, null));
                if (listEntityUpdatePropValue == intProp)
                    list.Add(entity);
                else
                    list.Add(p);
            }
        }

        /// <summary>
        /// Returns the last item's RecordPosition plus 1, or 1 for an empty list, so it assumes the
        /// last item holds the highest position. For example, positions 1, 2, 4 give 5.
        /// </summary>
        private int GetNextRecordPosition<T>(IList<T> list) where T : Dorlevel.Framework.Entity.NEntity
        {
            if (list.Count > 0)
            {
                T item = list.Last();
                return Convert.ToInt32(item.GetType().GetProperty("RecordPosition").GetValue(item, null)) + 1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Same three cases as SaveProjectProductGroup, but a stored row is recognized by Code &gt;
        /// 0 instead of InsertUserId, and there is no duplicate check.
        /// </summary>
        [HttpPost]
        public ActionResult SaveRival(BELRORA_ProjectRivalEntity entity)
        {
            BELRORA_ProjectRivalDto dto = new BELRORA_ProjectRivalDto { Rival = entity };
            dto.Validate();

            if (dto.IsValid)
            {
                if (entity.ProjectId == 0 && entity.Code == 0)
                {
                    if (entity.RecordPosition > 0)         // var olan kaayıt güncelleniyorsa
                    {
                        SessionUpdateAction<BELRORA_ProjectRivalEntity>(ProjectRivals, entity);
                    }
                    else
                    {
                        entity.RecordPosition = GetNextRecordPosition(ProjectRivals);
                        ProjectRivals.Add(entity);
                    }
                }
                else if (entity.ProjectId > 0 && entity.Code == 0)
                {
                    BaseDAO.Save(entity);
                    entity.RecordPosition = GetNextRecordPosition(ProjectRivals);
                    ProjectRivals.Add(entity);
                }
                else if (entity.ProjectId > 0 && entity.Code > 0)
                {
                    BaseDAO.Update(entity);
                    SessionUpdateAction(ProjectRivals, entity);
                }
            }
            return NJson(entity, dto.Notifications);
        }

        /// <summary>
        /// Deletes a rival the same way as DeleteProjectProductGroup: from the database when
        /// ProjectId is positive, then from the session list by RecordPosition, which must exist.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteRival(BELRORA_ProjectRivalEntity entity)
        {
            if (entity.ProjectId.Assigned() && entity.ProjectId > 0)
                BaseDAO.Delete(entity);
            BELRORA_ProjectRivalEntity item = ProjectRivals.Where(p => p.RecordPosition == entity.RecordPosition).ToList()[0];
            ProjectRivals.Remove(item);
            return NJson(entity);
        }
        #endregion

        #region Contacts
        /// <summary>
        /// Session-backed contact list; the getter creates and stores an empty list under its key
        /// when none exists.
        /// </summary>
        public IList<BELRORA_ProjectContactEntity> ProjectContacts
        {
            get
            {
                object entities = System.Web.HttpContext.Current.Session["_ProjectContacts_"];
                if (entities.NotAssigned())
                {
                    entities = System.Web.HttpContext.Current.Session["_ProjectContacts_"] = new List<BELRORA_ProjectContactEntity>();
                }
                return entities as IList<BELRORA_ProjectContactEntity>;
            }
            set
            {
                System.Web.HttpContext.Current.Session["_ProjectProductGroups_"] = value;
            }
        }

        /// <summary>
        /// Grid source for contacts, paged and sorted in memory by ToDataOf.
        /// </summary>
        public ActionResult _GetContacts(NGridCommand command)
        {
            command = NGridCommand.Parse(Request.QueryString);
            DataOf<BELRORA_ProjectContactEntity> result = ProjectContacts.ToDataOf(command);
            return NJson(result);
        }

        /// <summary>
        /// Adds or edits a contact row using the same three cases as SaveProjectProductGroup.
        /// </summary>
        [HttpPost]
        public ActionResult SaveContact(BELRORA_ProjectContactEntity entity)
        {
            // The duplicate check leaves out the row being edited by comparing RecordPosition, so
            // it works for both adds and edits. A new row with RecordPosition 0 is compared
            // against all rows.
            bool isExist = ProjectContacts.Where(m => m.ContactId == entity.ContactId && m.RecordPosition != entity.RecordPosition).ToList().Count() > 0;
            BELRORA_ProjectContactDto dto = new BELRORA_ProjectContactDto { ProjectContact = entity };
            dto.Validate();
            if (isExist)
            {
                dto.AddError("Bu ilgili kişi zaten mevcut.");
            }
            if (dto.IsValid)
            {
                // The Contact entity is loaded by id, so the row kept in session and in the
                // database carries the full contact and not only its id.
                entity.Contact = BaseDAO.Get<ContactEntity>(entity.ContactId);
                if (entity.ProjectId == 0 && entity.InsertUserId.NotAssigned())
                {
                    if (entity.RecordPosition > 0)         // var olan kaayıt güncelleniyorsa
                    {
                        SessionUpdateAction<BELRORA_ProjectContactEntity>(ProjectContacts, entity);
                    }
                    else
                    {
                        entity.RecordPosition = GetNextRecordPosition(ProjectContacts);
                        ProjectContacts.Add(entity);
                    }
                }
                else if (entity.ProjectId > 0 && entity.InsertUserId.NotAssigned())
                {
                    BaseDAO.Save(entity);
                    entity.RecordPosition = GetNextRecordPosition(ProjectContacts);
                    ProjectContacts.Add(entity);
                }
                else if (entity.ProjectId > 0 && entity.InsertUserId.Assigned())
                {
                    BaseDAO.Update(entity);
                    SessionUpdateAction(ProjectContacts, entity);
                }
            }
            return NJson(entity, dto.Notifications);
        }

        /// <summary>
        /// Deletes a contact from the database when ProjectId is positive, then removes the session
        /// row whose RecordPosition matches. That row must exist.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteContact(BELRORA_ProjectContactEntity entity)
        {
            if (entity.ProjectId.Assigned() && entity.ProjectId > 0)
                BaseDAO.Delete(entity);
            BELRORA_ProjectContactEntity item = ProjectContacts.Where(p => p.RecordPosition == entity.RecordPosition).ToList()[0];
            ProjectContacts.Remove(item);
            return NJson(entity);
        }
        #endregion

        #region Project Products
        /// <summary>
        /// Grid source for project products, read from the SessionManager list that NewProject and
        /// EditProject prepare.
        /// </summary>
        public ActionResult _GetProjectProducts(NGridCommand command)
        {
            command = NGridCommand.Parse(Request.QueryString);
            IList<BELRORA_ProjectProductEntity> details = new SessionManager(SessionGuid).GetSessionAsList<BELRORA_ProjectProductEntity>("_SM_BELRORA_PROJECTPRODUCT");
            DataOf<BELRORA_ProjectProductEntity> result = details.ToDataOf(command);
            return NJson(result);
        }

        /// <summary>
        /// DetailInsertUpdateAction updates the session list, using entity.ProjectId as an input,
        /// and reports the action taken. The database is written only for INSERT (Save) or UPDATE
        /// (Update); other results write nothing.
        /// </summary>
        [HttpPost]
        public ActionResult SaveProjectProduct(BELRORA_ProjectProductEntity entity)
        {
            BELRORA_ProjectProductDto dto = new BELRORA_ProjectProductDto { Product = entity };
            dto.Validate();
            if (dto.IsValid)
            {
                SessionManager mgr = new SessionManager(SessionGuid);
                var actionType = mgr.DetailInsertUpdateAction("_SM_BELRORA_PROJECTPRODUCT", entity, entity.ProjectId);
                if (actionType == SessionManager.ActionTypeEnum.INSERT)
                {
                    BaseDAO.Save(entity);
                }
                else if (actionType == SessionManager.ActionTypeEnum.UPDATE)
                {
                    BaseDAO.Update(entity);
                }
            }
            return NJson(entity, dto.Notifications);
        }

        /// <summary>
        /// Deletes a line from the database when ProjectId is positive, and always removes the
        /// session row by its RecordPosition.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteProjectProduct(BELRORA_ProjectProductEntity entity)
        {
            if (entity.ProjectId.Assigned() && entity.ProjectId > 0)
                BaseDAO.Delete(entity);
            SessionManager mgr = new SessionManager(SessionGuid);
            mgr.SessionDeleteActionByRecordPosition<BELRORA_ProjectProductEntity>("_SM_BELRORA_PROJECTPRODUCT", entity.RecordPosition);

            return NJson(entity);
        }

        /// <summary>
        /// Removes each product line whose product has an ext record with a MaterialGroup outside
        /// the list from GetEticMaterialGroupList. Lines are removed from the session list and,
        /// when projectId is positive, from the database; the reply is always JSON true and GET
        /// requests are allowed.
        /// </summary>
        public ActionResult DeleteNoneticProducts(int? projectId)
        {
            IList<BELRORA_ProjectProductEntity> ProjectProductList = new SessionManager(SessionGuid).GetSessionAsList<BELRORA_ProjectProductEntity>("_SM_BELRORA_PROJECTPRODUCT");
            if (ProjectProductList.Count() > 0)
            {
                // A separate summary of ids, codes and positions is built first, so the loop below
                // iterates this copy rather than the session list it removes rows from.
                List<PPSummaryList> ppList = new List<PPSummaryList>();
                foreach (BELRORA_ProjectProductEntity item in ProjectProductList)
                {
                    ppList.Add(new PPSummaryList
                    {
                        ProductId = item.ProductId,
                        Code = item.Code,
                        RecordPosition = item.RecordPosition
                    });
                }

                BELRORA_ProductExtEntity c;
                List<string> etikMaterialGroupList = WProductBL.GetEticMaterialGroupList();
                foreach (PPSummaryList item in ppList)
                {
                    c = BaseDAO.Get<BELRORA_ProductExtEntity>(item.ProductId);
                    // Lines whose product has no ext record are kept. Only a found record whose
                    // MaterialGroup is not in the list is removed.
                    if (c.Assigned() && !etikMaterialGroupList.Contains(c.MaterialGroup))
                    {
                        if (projectId.GetValueOrDefault() > 0)
                        {
                            // For a saved project, the line is deleted through a new entity
                            // holding only its Code.
                            var projectProduct = new BELRORA_ProjectProductEntity { Code = item.Code };
                            BaseDAO.Delete(projectProduct);
                        }

                        SessionManager mgr = new SessionManager(SessionGuid);
                        mgr.SessionDeleteActionByRecordPosition<BELRORA_ProjectProductEntity>("_SM_BELRORA_PROJECTPRODUCT", item.RecordPosition);
                    }
                }
            }

            return Json(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Holds the three values the deletion loop needs for each product line.
        /// </summary>
        private class PPSummaryList
        {
            public int ProductId { get; set; }
            public int Code { get; set; }
            public int RecordPosition { get; set; }
        }
        #endregion
    }
}
