/*
 * Holds the unpaid invoice report input: the customer, document date range, invoice number,
 * delivery name and product name fields also found in RIInvoice, plus Amount and Vade.
 */
using System;

using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIUnpaidInvoice : RIBase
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
        /// <summary>
        /// Amount and Vade are Nullable, so each can stay unset independently of the other fields.
        /// </summary>
        public virtual Nullable<Double> Amount
        {
            get;
            set;
        }
        public virtual Nullable<DateTime> Vade
        {
            get;
            set;
        }
    }
}
