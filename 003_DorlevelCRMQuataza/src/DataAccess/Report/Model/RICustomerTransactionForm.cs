/*
 * Report input for the customer transaction form: the same optional customer and document-date
 * bounds as the transaction report, plus a form entity. WCustomerTransactionReportDAO reads only
 * CustomerId from it.
 */
using System;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.Entity;
using NPL = Dorlevel.Framework.Persister.Attributes;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RICustomerTransactionForm : RIBase
    {
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }
        public virtual DateTime? DocumentDateLowerBound { get; set; }
        public virtual DateTime? DocumentDateUpperBound { get; set; }
        public virtual BELRORA_CustomerTransactionFormEntity CustomerTransactionForm { get; set; }       
    }
}
