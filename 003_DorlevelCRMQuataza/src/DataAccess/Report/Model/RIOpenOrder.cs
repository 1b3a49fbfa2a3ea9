/*
 * Holds the filter fields for an open-order report: an optional customer, a document-date range,
 * an order number, a delivery customer name and a product name. It also has a non-nullable
 * OnlyWaiting flag, which is false unless it is set.
 */
using Dorlevel.CRM.Entity;
using System;
using Dorlevel.CRM.Report.DataAccess.Model;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIOpenOrder : RIBase
    {
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }
        public virtual DateTime? DocumentDateLowerBound { get; set; }
        public virtual DateTime? DocumentDateUpperBound { get; set; }
        public virtual string OrderNo { get; set; }
        public virtual string DeliveryCustomerName { get; set; }
        public virtual string ProductName { get; set; }
        public virtual bool OnlyWaiting { get; set; }
    }
}
