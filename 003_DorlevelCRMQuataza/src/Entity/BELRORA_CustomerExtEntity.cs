/*
 * Carries extra per-customer fields keyed by CustomerId beside a Customer lookup object:
 * distribution, price and customer groups, sales office and organization, shipping and destination
 * data, a sales rep code, address and zip, a lock flag and a reseller group.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.Entity.Enumeration;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Müşteri
    /// Quataza - CRM_BELRORA_CUSTOMEREXT
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_CustomerExtEntity : NEntity
    {
        public BELRORA_CustomerExtEntity() { }

        /// <summary>
        /// EID comes from the nullable CustomerId; when it has no value, Nullable ToString returns
        /// an empty string rather than throwing.
        /// </summary>
        public override string EID
        {
            get
            {
                return CustomerId.ToString();
            }

        }

        public virtual Nullable<int> CustomerId { get; set; }
        /// <summary>
        /// Customer and CustomerId are separate properties and nothing here keeps them in step, so
        /// set both when they must agree.
        /// </summary>
        public virtual CustomerLookupEntity Customer { get; set; }
        public virtual string DistributionChannel { get; set; }
        public virtual string PriceGroup { get; set; }
        public virtual string CustomerGroup { get; set; }
        public virtual string CustomerGroup3 { get; set; }
        public virtual string CustomerGroup4 { get; set; }
        public virtual string SalesOffice { get; set; }
        public virtual string SalesOrganization { get; set; }
        public virtual string ShippingCondition { get; set; }
        public virtual string DestinationField { get; set; }
        public virtual string SalRepCode { get; set; }
        public virtual string CustAddress { get; set; }
        public virtual string ZipCode { get; set; }
        public virtual Nullable<bool> CustomerLock { get; set; }

        public virtual string ResellerGroup { get; set; }
    }
}
