/*
 * Serves product data for the Quataza area: a lazily built static list of material group codes, a
 * detail model read from three data-access calls, and paged product searches. Both public search
 * overloads take only the page and page size from their grid command and pass them to the internal
 * overload. The NGridCommand overload first cuts the keyword at its first colon. The internal
 * overload builds an HQL string and a named-parameter map from the filters and hands both to
 * CRMCommonDAO.PageOf.
 */
using System.Collections.Generic;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Utils.Extensions;
using Telerik.Web.Mvc;

namespace Dorlevel.CRM.Quataza.BusinessLogic
{
  public class WProductBL
  {
    /// <summary>
    /// Static, so one list is shared by every caller in the process; it stays null until
    /// GetEticMaterialGroupList first runs.
    /// </summary>
    internal static List<string> EticMaterialGroupList { get; set; }

    public static List<string> GetEticMaterialGroupList()
    {
      // The list is filled only on the first call. Later calls return the same instance, so any
      // change a caller makes to it is seen by every later caller.
      if (EticMaterialGroupList.NotAssigned())
      {
        EticMaterialGroupList = new List<string>();
        EticMaterialGroupList.Add("61");
        EticMaterialGroupList.Add("62");
        EticMaterialGroupList.Add("6F");
        EticMaterialGroupList.Add("6H");
        EticMaterialGroupList.Add("6J");
        EticMaterialGroupList.Add("6K");
        EticMaterialGroupList.Add("6L");
        EticMaterialGroupList.Add("68");
        EticMaterialGroupList.Add("6a");
      }

      return EticMaterialGroupList;
    }

    public static Model.MProductDetail GetDetail(int productId)
    {
      var m = new Model.MProductDetail
      {
        Document = WProductDAO.GetTopDocument(productId),
        Product = BaseDAO.Get<ProductEntity>(productId),
        ProductExt = BaseDAO.Get<BELRORA_ProductExtEntity>(productId)
      };
      return m;
    }

    public static PageOf<BELRORA_ProductListEntity> GetFilteredProducts(GridCommand cmd, string keyword = null, bool isFavorite = false, bool isEtic = false, int? projectId = null, bool filterByGroup = false, bool filterByProduct = false)
    {
      return GetFilteredProducts(cmd.Page, cmd.PageSize, keyword, isFavorite, isEtic, projectId, filterByGroup, filterByProduct);
    }

    public static PageOf<BELRORA_ProductListEntity> GetFilteredProducts(NGridCommand cmd, string keyword = null, bool isFavorite = false, bool isEtic = false, int? projectId = null, bool filterByGroup = false, bool filterByProduct = false)
    {
      // Keeps only the text before the first colon, so "1234:Paint" is searched as "1234".
      if (keyword.Assigned() && keyword.Contains(":"))
        keyword = keyword.Substring(0, keyword.IndexOf(':'));

      return GetFilteredProducts(cmd.Page, cmd.PageSize, keyword, isFavorite, isEtic, projectId, filterByGroup, filterByProduct);
    }


    internal static PageOf<BELRORA_ProductListEntity> GetFilteredProducts(int page = 1, int pageSize = 10, string keyword = null, bool isFavorite = false, bool isEtic = false, int? projectId = null, bool filterByGroup = false, bool filterByProduct = false)
    {
      var valueMap = new Dictionary<string, object>();
      // The prj alias is joined only when a project filter is given, because only the project
      // clause below refers to it.
      var hql = "select pl from BELRORA_ProductListEntity pl" + (projectId.Assigned() ? " inner join pl.ProjectList prj" : "");
      var where = "";
      if (keyword.Assigned())
      {
        // With filterByGroup, only ExternalRef is matched: exactly when filterByProduct is set, by
        // prefix otherwise ("6F" becomes "6F%"). Without it, "6F" becomes "%6F%" and is matched
        // against name, reference and short name.
        if (filterByGroup)
        {
          if (filterByProduct)
          {
            where += "pl.ExternalRef = :externalRef";
            valueMap.Add("externalRef", keyword);
          }
          else
          {
            where += "pl.ExternalRef like :externalRef";
            valueMap.Add("externalRef", keyword + '%');
          }
        }
        else
        {
          where += "(pl.ProductName like :keyword or pl.ExternalRef like :externalRef or pl.ProductShortName like :shortName)";
          valueMap.Add("keyword", '%' + keyword + '%');
          valueMap.Add("externalRef", '%' + keyword + '%');
          valueMap.Add("shortName", '%' + keyword + '%');
        }
      }

      // Each later clause adds " and " only when earlier text exists, so any mix of filters gives
      // a valid where clause.
      if (isFavorite)
        where += (where.Assigned() ? " and " : "") + "exists (from BELRORA_MostOrderedProductsEntity mo where mo.ProductId = pl.ProductId)";

      // These are the same codes as in GetEticMaterialGroupList, but written inline, so changing
      // one does not change the other.
      if (isEtic)
        where += (where.Assigned() ? " and " : "") + "pl.MaterialGroup in ('61','62','6F','6H','6J','6K','6L', '68', '6a')";

      if (projectId.Assigned())
      {
        where += (where.Assigned() ? " and " : "") + "prj.ProjectId = :projectId";
        valueMap.Add("projectId", projectId);
      }


      // With no filters set, the query pages over all products.
      if (where.Assigned())
        hql += " where " + where;

      var m = CRMCommonDAO.PageOf<BELRORA_ProductListEntity>(hql, valueMap, page, pageSize);

      return m;
    }
  }
}
