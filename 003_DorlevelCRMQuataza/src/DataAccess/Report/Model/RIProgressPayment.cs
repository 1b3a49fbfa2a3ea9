/*
 * Holds the input for both bonus queries in WProgressPaymentReportDAO, which read only CustomerId
 * and only for non-external users.
 */
using System;

using Dorlevel.Framework.Entity;

using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIProgressPayment : RIBase
    {
        public virtual Nullable<Int32> CustomerId
        {
            get;
            set;
        }
        public virtual CustomerLookupEntity Customer
        {
            get;
            set;
        }
    }
}
