/*
 * Carries the filter for a pending-order report as virtual properties: a nullable customer id and
 * customer lookup, two nullable document-date bounds that may each be left unset, an order number,
 * a delivery customer name and a product name.
 */
using Dorlevel.CRM.Entity;
using System;
using Dorlevel.CRM.Report.DataAccess.Model;
using Dorlevel.CRM.Lib;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIPendingOrder : RIBase
    {
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }
        public virtual DateTime? DocumentDateLowerBound { get; set; }
        public virtual DateTime? DocumentDateUpperBound { get; set; }
        public virtual string OrderNo { get; set; }
        public virtual string DeliveryCustomerName { get; set; }
        public virtual string ProductName { get; set; }
    }
}
