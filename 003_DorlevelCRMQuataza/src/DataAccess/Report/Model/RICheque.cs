/*
 * Report input for the cheque report: an optional customer id together with its looked-up customer
 * entity.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.Entity;
using NPL = Dorlevel.Framework.Persister.Attributes;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RICheque : RIBase
    {
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }
    }
}
