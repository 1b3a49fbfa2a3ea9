/*
 * Pages exchange rates, newest date first and then by currency name within a date. Both grid
 * command types are reduced to page and page size.
 */
using System.Linq;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.DataAccess;
using System.Web.UI;
using Telerik.Web.Mvc;
using Dorlevel.Common.Mvc.Controls.Html;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.Framework.Core.DataAccess.Result;


namespace Dorlevel.CRM.Quataza.DataAccess
{
    public class WFxDAO
    {
        public static PageOf<FxRateEntity> GetFxValues(GridCommand cmd)
        {
            return GetFxValues(cmd.Page, cmd.PageSize);
        }

        public static PageOf<FxRateEntity> GetFxValues(NGridCommand cmd)
        {
            return GetFxValues(cmd.Page, cmd.PageSize);
        }

        public static PageOf<FxRateEntity> GetFxValues(int page = 1, int pageSize = 5)
        {
            // left join fetch loads each rate's currency in the same query and still keeps rates
            // that have no currency.
            string hql = "from FxRateEntity fx left join fetch fx.Currency c order by fx.Date desc, c.Name asc";

            return CRMCommonDAO.PageOf<FxRateEntity>(hql, null, page, pageSize);
        }
    }
}
