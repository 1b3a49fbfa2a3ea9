/*
 * Filter for the payment monitoring report, read by WPaymentMonitoringReportDAO. It holds an
 * optional customer, operation-date bounds, a flag that keeps only paid rows, and a bank whose
 * Code above zero narrows by bank. Bank must be set, since its Code is read unconditionally.
 */
using System;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.Entity;
using NPL = Dorlevel.Framework.Persister.Attributes;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIProgressMonitoring : RIBase
    {
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }
        public virtual DateTime? DocumentDateLowerBound { get; set; }
        public virtual DateTime? DocumentDateUpperBound { get; set; }
        public virtual bool OnlyActualPayments { get; set; }
        public virtual BELRORA_BanksWithContractEntity Bank { get; set; }

    }
}
