/*
 * Lets users browse product groups in a paged grid and edit one. Saving a group also copies its
 * image path onto every product whose external reference starts with that group's stock code. The
 * list action serves the grid data as JSON, the GET edit loads a group by id, and the POST edit
 * validates through a DTO before saving.
 */
using System;
using Dorlevel.CRM.Entity.Product;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Transaction;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Business;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Transaction.Product;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.CRM.Dto;
using Dorlevel.Framework.Persister;
using Dorlevel.CRM.Quataza.Base;
using Dorlevel.CRM.Web.Mvc.Provider;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class SettingController : CRM2Controller
    {
        public ActionResult Index()
        {
            return NView();
        }

        #region Urun Grubu Ayari

        public ActionResult ListProductGroups()
        {
            return NView();
        }

        public ActionResult _GetProductGroups(NGridCommand command)
        {
            // The bound command is replaced by one parsed from the query string. An ascending
            // Description sort is always added before the HQL is built, so paging follows that
            // order.
            command = NGridCommand.Parse(Request.QueryString);
            command.AddSort("Description", NSortDirection.Ascending);

            var hql = command.GetHqlString<BELRORA_ProductGroup3Entity>();
            var pageOf = CRMCommonDAO.PageOf<BELRORA_ProductGroup3Entity>(hql.Criteria, hql.Parameters, command.Page, command.PageSize);

            return NJson(pageOf.ToDataOf());
        }

        public ActionResult EditProductGroup(int id)
        {
            var productGroup = BaseDAO.Get<BELRORA_ProductGroup3Entity>(id);
            return NView(productGroup);
        }

        [HttpPost]
        public ActionResult EditProductGroup(BELRORA_ProductGroup3Entity model)
        {
            // Validation lives in the DTO; on failure its notifications return with the model as
            // JSON instead of a redirect.
            var dto = new BELRORA_ProductGroup3Dto { ProductGroup = model };

            if (dto.IsValid)
            {
                BaseDAO.Update(model);

                // HQL substring is 1-based, so this matches the first four characters: a
                // StockBeginCode of "1203" updates every product whose ExternalRef starts with
                // "1203". A null ImagePath is written as an empty string.
                string query = "update ProductEntity set ImagePath = :imagePath where substring(ExternalRef,1,4) = :stockBeginCode";
                using (NPersister persister = new NPersister())
                {
                    persister.CreateQuery(query)
                             .SetParameter("imagePath", model.ImagePath ?? string.Empty)
                             .SetParameter("stockBeginCode", model.StockBeginCode)
                             .ExecuteUpdate();
                    // The bulk update runs after the group update and commits through its own
                    // persister.
                    persister.Commit();
                }

                return NRedirect(Url.Action("Index", "../Quataza/Setting"));
            }

            return NJson(model, dto.Notifications);
        }
        #endregion Urun Grubu Ayari

    }
}
