/*
 * Answers access questions about the logged-on user through the group memberships of
 * LogonDetail.Current.PartyId. The membership helpers return distinct group ids or names.
 * CanAccess compares those names with the required group names, and admins pass without any
 * lookup. The remaining helpers fetch a party by user name or list the party-user rows of a group.
 */
using System.Collections.Generic;
using System.Linq;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Core.Security.Account;
using NHibernate.Criterion;

namespace Dorlevel.CRM.Quataza.Configurator
{
  public class AccessConfigurator
  {
    /// <summary>
    /// CanAccess compares names with exact, case-sensitive string Equals. These values therefore
    /// match only stored group names that are identical, Turkish letters and spacing included.
    /// </summary>
    public class UserGroup
    {
      public const string Reseller = "Bayi";
      public const string SalesRepresentative = "Satış Temsilcisi";
      public const string ApplyCraftsman = "Uygulama Ustası";
      public const string SalesSupport = "Satış Destek";      
      public const string CustomerSupport = "Müşteri Destek";
      public const string Marketing = "Pazarlama";
      public const string SalesManager = "Satış Müdürü";
      public const string SalesRegionManager = "Satış Bölge Müdürü";
      public const string ProductManager = "Ürün Yöneticisi";
      public const string Admin = "Admin";
    }

    /// <summary>
    /// Distinct removes repeated group ids when the user appears in the same group more than once.
    /// </summary>
    public static List<int> GetPartyGroupList()
    {
      int partyId = LogonDetail.Current.PartyId;

      var parties = PartyUserDAO.GetGroupsByUserId(partyId);
      var ids = parties.Select(item => item.GroupId);

      return ids.Distinct().ToList();
    }

    public static List<string> GetStrPartyGroupList()
    {
      int partyId = LogonDetail.Current.PartyId;

      var parties = PartyUserDAO.GetGroupsByUserId(partyId);
      var ids = parties.Select(item => item.Group.Name);

      return ids.Distinct().ToList();
    }

    /// <summary>
    /// A disjunction holding one equality acts as a plain equality. At most 10 rows are read and
    /// the first is returned. If there is no match, ElementAt throws rather than returning null.
    /// </summary>
    public static PartyEntity GetPartyWithPartyName(string partyName)
    {
      var filter = Restrictions.Disjunction();
      filter.Add(Restrictions.Eq("UserName", partyName));

      var result = BaseDAO.GetEntitiesByCriteria<PartyEntity>(filter, 10, false);
      return result.ElementAt(0);
    }

    /// <summary>
    /// Returns true when any of the user's group names equals any entry. For example, groups
    /// ["Bayi"] against ["Admin", "Bayi"] gives true, and an empty accessGroup gives false for
    /// non-admins.
    /// </summary>
    public static bool CanAccess(List<string> accessGroup)
    {
      if (LogonDetail.Current.IsAdmin)
        return true;

      bool bolIsAccess = false;
      List<string> curformGroupIdList = GetStrPartyGroupList();

      for (int i = 0; i < curformGroupIdList.Count; i++)
      {
        for (int j = 0; j < accessGroup.Count; j++)
        {
          if (curformGroupIdList[i].Equals(accessGroup[j]))
          {
            bolIsAccess = true;
            break;
          }

          if (bolIsAccess)
            break;
        }
      }

      return bolIsAccess;
    }

    /// <summary>
    /// Single-name form: true for admins, or when one of the user's group names equals accessGroup
    /// exactly.
    /// </summary>
    public static bool CanAccess(string accessGroup)
    {
      if (LogonDetail.Current.IsAdmin)
        return true;

      bool bolIsAccess = false;
      List<string> curformGroupIdList = GetStrPartyGroupList();
      for (int i = 0; i < curformGroupIdList.Count; i++)
      {
        if (curformGroupIdList[i].Equals(accessGroup))
        {
          bolIsAccess = true;
          break;
        }
      }
      return bolIsAccess;
    }

    public static List<PartyUserEntity> GetGroupParties(string userGroupName)
    {
      string hql = "from PartyUserEntity where Group.UserName = :UserName";
      Dictionary<string, object> valueMap = new Dictionary<string, object>();
      valueMap.Add("UserName", userGroupName);
      // Page 1 with a page size of int.MaxValue returns every matching row in a single page.
      PageOf<PartyUserEntity> page = CRMCommonDAO.PageOf<PartyUserEntity>(hql, valueMap, 1, int.MaxValue);
      return page.PageOfResults.ToList();
    }

    public static List<PartyUserEntity> GetGroupParties(int userGroupId)
    {
      string hql = "from PartyUserEntity where GroupId = :UserGroupId";
      Dictionary<string, object> valueMap = new Dictionary<string, object>();
      valueMap.Add("UserGroupId", userGroupId);
      PageOf<PartyUserEntity> page = CRMCommonDAO.PageOf<PartyUserEntity>(hql, valueMap, 1, int.MaxValue);
      return page.PageOfResults.ToList();
    }
  }
}
