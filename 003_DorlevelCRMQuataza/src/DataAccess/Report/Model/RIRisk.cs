/*
 * Holds the risk report input; GetRiskData reads only CustomerId and maps it to the customer's
 * external reference before filtering.
 */
using System;

using Dorlevel.Framework.Entity;

using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIRisk : RIBase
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
