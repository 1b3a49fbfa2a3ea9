/*
 * Filter read by GetCompanyData; DeliveryAddress is matched as text against the company customer
 * code.
 */
using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RICompany : RIBase
    {
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }
        public virtual int? DeliveryAddress { get; set; }
    }
}
