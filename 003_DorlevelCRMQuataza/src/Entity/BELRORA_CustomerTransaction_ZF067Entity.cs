/*
 * A report row for one customer transaction. Dealer, contact, sales and debt values are held as
 * strings, with a text transaction date and a DateTime expiry. It has the same text-date converter
 * and the same constant empty EID as the form entity.
 */
using System;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;


namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_CustomerTransaction_ZF067Entity : NEntity
    {
        public virtual string DateOfTra { get; set; }
        public virtual string DealerCode { get; set; }
        public virtual string CustomerName { get; set; }
        public virtual string CustomerName2 { get; set; }
        public virtual string Fax { get; set; }
        public virtual string Text { get; set; }
        public virtual string City { get; set; }
        public virtual string Phone { get; set; }
        public virtual string SaleOffice { get; set; }
        public virtual string SaleGroup { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so a row that never sets it holds DateTime.MinValue,
        /// not null.
        /// </summary>
        public virtual DateTime ExpiryDate { get; set; }
        /// <summary>
        /// Debt and balance values stay as text. Any arithmetic needs parsing elsewhere.
        /// </summary>
        public virtual string Debt { get; set; }
        public virtual string PosDebt { get; set; }
        public virtual string PosBalance { get; set; }
        public virtual string DebtBalance { get; set; }
        public virtual string Bank { get; set; }

        /// <summary>
        /// Null or unparsable DateOfTra yields null. The setter stores the value as dd.MM.yyyy and
        /// stores null when it receives null.
        /// </summary>
        public virtual DateTime? DateOfTraAsDate
        {
            get
            {
                DateTime result = new DateTime();
                if (DateTime.TryParse(DateOfTra, out result)) { return result; }
                else return null;
            }
            set
            {
                if (value.HasValue) { DateOfTra = value.Value.ToString("dd.MM.yyyy"); }
                else DateOfTra = null;
            }
        }

        public override string EID
        {
            // EID is the same empty string for every row.
            get { return ""; }
        }
    }   
}
