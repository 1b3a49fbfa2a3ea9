/*
 * Holds the open invoice report input: an optional customer, document date range, invoice number,
 * delivery customer name and product name, alongside what RIBase carries.
 */
using System;

using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIOpenInvoice : RIBase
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
        /// The string filters are references, so null can stand for an unset value in the same way
        /// the Nullable fields do.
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
        public virtual String ProductName
        {
            get;
            set;
        }
    }
}
