/*
 * Builds the menu for the logged-on user from the group ids that AccessConfigurator provides. It
 * reads the group-to-item links for those groups, takes their distinct item ids, and returns those
 * items sorted by MenuOrder ascending. An item linked to several of the user's groups therefore
 * appears once.
 */
using System.Collections.Generic;
using System.Linq;
using Dorlevel.CRM.Entity.Menu;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Criteria;

namespace Dorlevel.CRM.Quataza.Configurator
{
  public class MenuConfigurator : AccessConfigurator
  {
    /// <summary>
    /// Values start at 1 and rise by one in declaration order, so inserting a member shifts every
    /// later value.
    /// </summary>
    public enum MenuItems
    {
      Home = 1,
      Project,
      Order,
      SalesGoal,
      Visit,
      PromoCard,
      ProductReturn,
      ProductExtermination,
      CustomerComplaint,
      Announcement,
      WishSuggestOpinion,
      CustomerGrouping,
      Survey,
      OrderQuery,
      InvoiceDispatchInfo,
      CustomerAccounts,
      Report,
      SalesConditionsAndPrice,
      MyCompanyInfomation,
      Contact,
      Setting
    }

    public static IList<MenuItemEntity> GetMenuItems()
    {
      List<int> partyGroupIdList = GetPartyGroupList();

      var parties = new NCriteria("GroupId", NCrType.IN, partyGroupIdList.ToArray(), false);
      var menuGroup = BaseDAO.GetEntitiesByFilterAlias<MenuItemGroupEntity>(parties, 1, int.MaxValue, null);

      var query = menuGroup.Select(item => item.MenuItemId);
      var itemIds = query.Distinct().ToList();

      var menuItemCriteria = new NCriteria("MenuItemId", NCrType.IN, itemIds.ToArray(), false);
      return BaseDAO.GetEntitiesByFilterAlias<MenuItemEntity>(menuItemCriteria, 1, int.MaxValue, new List<NOrder> { new NOrder("MenuOrder", NOrderDir.ASC) });
    }
  }
}
