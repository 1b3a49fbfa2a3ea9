/*
 * Holds the campaign report input; GetCampaignData reads only CustomerId from it, and only for
 * users on a non-external node.
 */
using System;

using Dorlevel.Framework.Entity;

using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RICampaign : RIBase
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
