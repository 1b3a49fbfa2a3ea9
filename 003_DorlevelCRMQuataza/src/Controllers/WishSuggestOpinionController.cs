/*
 * Serves list, create, edit and delete actions for BELRORA_WishSuggestOpinionEntity records,
 * reading and writing them through CRMCommonDAO and BaseDAO. The two list actions build the same
 * HQL query over BELRORA_WishSuggestOpinionListEntity, filtered either by the logged-on party as
 * inserter or by a unit picked from the user's party groups. Both page the result into the
 * _WishSuggestOpinionRecords view. Form actions call populateUnits so that ViewBag.Units is filled
 * before a view showing the unit selector is returned. Delete first runs
 * CanAccessWishSuggestOpinion, which repeats both list filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Common;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Core.DataAccess.Attributes;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Persister;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Entity;
using NHibernate;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using SaleService.Common.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Web.Content;
using System.Collections;
using System.Data.SqlClient;
using Dorlevel.CRM.Dto;
using Dorlevel.Framework.Entity.DataAccess.Criteria;





namespace Dorlevel.CRM.Quataza.Controllers
{
    public class WishSuggestOpinionController : CRMController
    {
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Lists the records the current user inserted, oldest InsertDate first, and passes page
        /// and pageSize straight to CRMCommonDAO.PageOf.
        /// </summary>
        public ActionResult GetPartyWishSuggestOpinionRecords(int page = 1, int pageSize = 10)
        {

            #region HQL
            string strHql = "from BELRORA_WishSuggestOpinionListEntity where ";
            NOrder order = new NOrder("InsertDate", NOrderDir.Asc);

            // The criteria object yields both the HQL fragment and its named parameters, so the
            // party id travels in Parameters alongside the fragment appended below.
            NCriteriaHqlString criteriahql = (new NCriteria("InsertUserId", NCrType.Eq, LogonDetail.Current.PartyId, false)).GetHqlString();
            strHql += criteriahql.Criteria;

            // The order clause has to follow the where fragment, and order.ToString() supplies the
            // property and direction text.
            strHql = strHql + " order by " + order.ToString();

            IDictionary<string, object> parameters = criteriahql.Parameters;
            #endregion

            var wishSuggestOpinionRecords = CRMCommonDAO.PageOf<BELRORA_WishSuggestOpinionListEntity>(strHql,
             parameters, page, pageSize);

            return View("_WishSuggestOpinionRecords", wishSuggestOpinionRecords);
        }

        /// <summary>
        /// Lists records sent to a unit. Users in the "Ürün Yöneticisi" group see the unit of the
        /// party named "Pazarlama", and every other user sees the first entry of their own party
        /// group list.
        /// </summary>
        public ActionResult GetWishSuggestOpinionRecords(int page = 1, int pageSize = 10)
        {
            List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
            NCriteria criteriahql = null;
            NOrder order = new NOrder("InsertDate", NOrderDir.Asc);
            if (partyGroupList.Contains("Ürün Yöneticisi"))
            {
                PartyEntity pazarlama = AccessConfigurator.GetPartyWithPartyName("Pazarlama");
                criteriahql = new NCriteria("UnitId", NCrType.Eq, pazarlama.PartyId, false);
            }
            else
            {
                var m_olist = AccessConfigurator.GetPartyGroupList();
                // This branch needs at least one party group, because ElementAt(0) throws on an
                // empty list.
                criteriahql = new NCriteria("UnitId", NCrType.Eq, m_olist.ElementAt(0), false);
            }

            string strHql = "from BELRORA_WishSuggestOpinionListEntity where ";
            NCriteriaHqlString criteriahqlString = criteriahql.GetHqlString();
            strHql += criteriahqlString.Criteria;
            strHql = strHql + " order by " + order.ToString();

            IDictionary<string, object> parameters = criteriahqlString.Parameters;

            var wishSuggestOpinionRecords = CRMCommonDAO.PageOf<BELRORA_WishSuggestOpinionListEntity>(strHql,
             parameters, page, pageSize);

            return View("_WishSuggestOpinionRecords", wishSuggestOpinionRecords);
        }

        public ActionResult NewWishSuggestOpinion()
        {
            populateUnits();

            return View();
        }

        /// <summary>
        /// On valid input the entity is saved and the user is redirected to Index. Otherwise the
        /// unit list is rebuilt so the redisplayed form can render its selector.
        /// </summary>
        [HttpPost]
        public ActionResult NewWishSuggestOpinion(BELRORA_WishSuggestOpinionEntity entity)
        {
            if (ModelState.IsValid)
            {
                BaseDAO.Save(entity);

                return RedirectToAction("Index", "../Quataza/WishSuggestOpinion");
            }

            populateUnits();

            return View(entity);
        }

        /// <summary>
        /// populateUnits runs before the record is loaded, so ViewBag.Units exists when the edit
        /// view renders.
        /// </summary>
        public ActionResult EditWishSuggestOpinion(int wishSuggestOpinionId)
        {

            populateUnits();

            BELRORA_WishSuggestOpinionEntity entity = BaseDAO.Get<BELRORA_WishSuggestOpinionEntity>(wishSuggestOpinionId);

            return View(entity);
        }

        [HttpPost]
        public ActionResult EditWishSuggestOpinion(BELRORA_WishSuggestOpinionEntity entity)
        {
            if (ModelState.IsValid)
            {
                populateUnits();

                BaseDAO.Update(entity);

                return RedirectToAction("Index", "../Quataza/WishSuggestOpinion");
            }

            populateUnits();

            return View(entity);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteWishSuggestOpinion(int wishSuggestOpinionId)
        {
            // The record is fetched first so that the access rule can be checked against its
            // stored InsertUserId and UnitId. Records outside the user's lists answer 404, the
            // same as missing ones.
            BELRORA_WishSuggestOpinionEntity entity = BaseDAO.Get<BELRORA_WishSuggestOpinionEntity>(wishSuggestOpinionId);
            if (!CanAccessWishSuggestOpinion(entity))
                return HttpNotFound();

            BaseDAO.Delete(entity);

            return RedirectToAction("Index", "../Quataza/WishSuggestOpinion");
        }

        /// <summary>
        /// Whether the stored record is in one of the user's lists: the user's own, or one sent to the user's unit.
        /// </summary>
        internal static bool CanAccessWishSuggestOpinion(BELRORA_WishSuggestOpinionEntity entity)
        {
            // A null entity, as for an id with no record, is denied, and the caller then returns
            // 404.
            if (entity == null)
                return false;
            if (entity.InsertUserId == LogonDetail.Current.PartyId)
                return true;
            // These checks apply the same unit rule as GetWishSuggestOpinionRecords, while the
            // InsertUserId check above matches GetPartyWishSuggestOpinionRecords. A user can
            // therefore delete only records that one of the two lists would show them.
            if (AccessConfigurator.GetStrPartyGroupList().Contains("Ürün Yöneticisi"))
                return entity.UnitId == AccessConfigurator.GetPartyWithPartyName("Pazarlama").PartyId;
            return entity.UnitId == AccessConfigurator.GetPartyGroupList().ElementAt(0);
        }

        private void populateUnits()
        {
            IList<PartyEntity> m_olist = null;
            using (NPersister persister = new NPersister())
            {
                string hql = "from PartyEntity e where e.Name in (:productNames) order by e.Name";
                // Only parties whose Name is one of these three are offered, sorted by name, so
                // names missing from the store simply produce fewer options.
                List<string> validModes = new List<string>() { "Müşteri Destek", "Satış Destek", "Pazarlama" };
               
                m_olist = persister.CreateQuery(hql).SetParameterList("productNames", validModes.ToArray()).List<PartyEntity>();
                 
            }
            Dictionary<string, string> Units = new Dictionary<string, string>();
            // A placeholder entry with translated select text goes in first. Each party is then
            // keyed by its PartyId as text, so PartyId 12 becomes key "12" mapped to that party's
            // Name.
            Units.Add("", LangTranslator.CrmLangTranslate(LangCRM.CRM_GNL_Lst_Select));
            foreach (var item in m_olist)
                Units.Add("" + item.PartyId, item.Name);
            ViewBag.Units = Units;
        }
    }
}
