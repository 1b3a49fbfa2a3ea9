/*
 * Declares an empty business-logic class with no members; nothing in it uses the imported
 * namespaces.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Logger;
using Dorlevel.Framework.Common;
using Dorlevel.Framework.Core;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Partial;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Common;

namespace Dorlevel.CRM.Quataza.BusinessLogic
{
    public class WPromoCardBL
    {
    }
}
