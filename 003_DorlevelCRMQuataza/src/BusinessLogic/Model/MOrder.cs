/*
 * Holds one order for the business layer: an approval flag, whether an additional address is used,
 * an optional delivery date, and the order entity paired with its extension entity. It adds only
 * these properties to MBase.
 */
using System;
using Dorlevel.CRM.DTO;
using Dorlevel.CRM.Framework;
using Dorlevel.CRM.Framework.Repository;
using Dorlevel.CRM.Model;
using Dorlevel.CRM.Entity.Order;
using Dorlevel.Framework.Core.BusinessLogic;
using Dorlevel.Framework.Utils.Repository;
using Dorlevel.Framework.Web;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    public class MOrder : MBase
    {
        public virtual bool IsApproved { get; set; }
        public virtual bool UseAdditionalAddress { get; set; }
        /// <summary>
        /// Nullable, so a model can carry no delivery date at all.
        /// </summary>
        public virtual DateTime? DeliveryDate { get; set; }
        public virtual CustomerOrderEntity Order { get; set; }
        public virtual BELRORA_OrderExtEntity OrderExt { get; set; }
    }
}
