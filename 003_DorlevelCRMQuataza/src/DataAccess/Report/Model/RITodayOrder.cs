/*
 * Holds the filter for a today-order report: a customer id and lookup, an order number, a delivery
 * customer name and a product name, with no date-range fields.
 */
using Dorlevel.CRM.Report.DataAccess.Model;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Lib;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RITodayOrder : RIBase
    {
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }
        public virtual string OrderNo { get; set; }
        public virtual string DeliveryCustomerName { get; set; }
        public virtual string ProductName { get; set; }
    }
}
