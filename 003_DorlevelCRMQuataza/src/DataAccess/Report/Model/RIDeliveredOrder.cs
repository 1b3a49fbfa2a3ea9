/*
 * Defines the filter for a delivered-order report: an optional customer, given as a nullable id
 * and a lookup entity, an order number labelled from the LangCRM resource, a pair of nullable
 * document-date bounds, a delivery customer name and a product name. Every property is virtual.
 */
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using System;
using Dorlevel.CRM.Report.DataAccess.Model;
using Dorlevel.CRM.Lib;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIDeliveredOrder : RIBase
    {
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }
        [CRMDisplayName(LangCRM.OrderNo)]
        public virtual string OrderNo { get; set; }
        public virtual DateTime? DocumentDateLowerBound { get; set; }
        public virtual DateTime? DocumentDateUpperBound { get; set; }
        public virtual string DeliveryCustomerName { get; set; }
        public virtual string ProductName { get; set; }
    }
}
