/*
 * A flat row of customer transaction values kept mostly as text, including balances.
 * DateOfTraAsDate converts the text date to and from DateTime. EID is constant.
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
    public class BELRORA_CustomerTransactionFormEntity : NEntity
    {
        public virtual string DateOfTra { get; set; }
        public virtual string DealerCode { get; set; }
        public virtual string CustomerName { get; set; }

        /// <summary>
        /// The balances are strings, and nothing here parses them. Only Balance is numeric.
        /// </summary>
        public virtual string DebtBalance { get; set; }
        public virtual string PosBalance { get; set; }

        public virtual string DealerAddress { get; set; }
        public virtual string CityName { get; set; }
        public virtual string Fax { get; set; }

        public virtual double? Balance { get; set; }
        public virtual string DebtOrPos { get; set; }


        /// <summary>
        /// The getter runs DateTime.TryParse with the current culture. Null or unparsable text
        /// gives null rather than an exception.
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
                // The setter writes day.month.year with two-digit day and month and a four-digit
                // year. Reading that text back with the getter depends on the current culture
                // accepting day-first order.
                if (value.HasValue) { DateOfTra = value.Value.ToString("dd.MM.yyyy"); }
                else DateOfTra = null;
            }
        }

        public override string EID
        {
            // Every instance returns the empty string, so EID cannot tell rows apart.
            get { return ""; }
        }
    }
}
