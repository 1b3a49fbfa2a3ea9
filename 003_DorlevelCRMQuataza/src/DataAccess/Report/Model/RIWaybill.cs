/*
 * Holds the waybill report input used by GetWaybillData and GetWaybillDetailedData, which read
 * every member except Customer.
 */
using System;

using Dorlevel.Framework.Entity;

using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIWaybill : RIBase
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
        public virtual Nullable<DateTime> DocumentDateLowerBound
        {
            get;
            set;
        }
        public virtual Nullable<DateTime> DocumentDateUpperBound
        {
            get;
            set;
        }
        /// <summary>
        /// Matched as a substring against the SAS_NO column of the waybill table.
        /// </summary>
        public virtual String InvoiceNo
        {
            get;
            set;
        }
        public virtual String DeliveryCustomerName
        {
            get;
            set;
        }
        /// <summary>
        /// Matched as a substring against the ACIKLAMA column.
        /// </summary>
        public virtual String StatusDescription
        {
            get;
            set;
        }
    }
}
