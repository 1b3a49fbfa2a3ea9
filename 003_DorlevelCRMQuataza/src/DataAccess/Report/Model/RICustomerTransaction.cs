/*
 * Report input for the customer transaction reports: an optional customer plus optional lower and
 * upper document-date bounds, which WCustomerTransactionReportDAO reads when filtering.
 */
using System;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.Entity;
using NPL = Dorlevel.Framework.Persister.Attributes;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RICustomerTransaction : RIBase
    {
        public virtual int? CustomerId { get; set; }        
        public virtual CustomerLookupEntity Customer { get; set; }        
        public virtual DateTime? DocumentDateLowerBound { get; set; }
        public virtual DateTime? DocumentDateUpperBound { get; set; }
    }
}
