/*
 * Carries one row of a product list for an account: product identity and names, group, supplier,
 * status, list price, a rate ratio and currency, material and shipping fields, and a list of
 * BELRORA_ProjectProduct3Entity entries. Ids travel beside their description strings, such as
 * ProductGroupId with ProductGroupDesc, and the class keeps no link between each pair.
 */
using System;
using System.Collections.Generic;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Teklif Malzeme Listesi
    /// Quataza - CRM_BELRORA_PRODUCTLIST
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_ProductListEntity : NEntity
    {
        public BELRORA_ProductListEntity() { }

        /// <summary>
        /// EID uses only ProductId, so the same product in two accounts' lists gives the same EID.
        /// </summary>
        public override string EID
        {
            get
            {
                return ProductId.ToString();
            }

        }

        public virtual Nullable<int> AccountId { get; set; }
        public virtual Nullable<int> ProductId { get; set; }
        public virtual Nullable<int> Quamtity { get; set; }
        public virtual string ProductShortName { get; set; }
        public virtual string ProductName { get; set; }
        public virtual string Explanation { get; set; }
        public virtual Nullable<int> ProductGroupId { get; set; }
        public virtual string ProductGroupDesc { get; set; }
        public virtual Nullable<int> SupplierId { get; set; }
        public virtual string Supplier { get; set; }
        public virtual Nullable<int> StatusId { get; set; }
        public virtual string StatusDesc { get; set; }
        public virtual Nullable<double> ListPrice { get; set; }
        public virtual Nullable<double> RateRatio { get; set; }
        public virtual Nullable<int> CurrencyId { get; set; }
        public virtual string Currency { get; set; }

        /// <summary>
        /// These fields have the same names and types as in BELRORA_ProductExtEntity. Keep the two
        /// classes in step when one of them changes.
        /// </summary>
        public virtual string ExternalRef { get; set; }
        public virtual string CurrencyCode { get; set; }
        /// <summary>
        /// MaterialGroup through UnitWeight match BELRORA_ProductExtEntity in name and type, while
        /// ExternalRef and CurrencyCode have no counterpart there.
        /// </summary>
        public virtual string MaterialGroup { get; set; }
        public virtual string MaterialGroup2 { get; set; }
        public virtual string MaterialGroup5 { get; set; }
        public virtual string ShippingPoint { get; set; }
        public virtual string Measurement { get; set; }
        public virtual double? UnitWeight { get; set; }

        /// <summary>
        /// ProjectList is not virtual, unlike every other property here, and stays null until it is
        /// assigned.
        /// </summary>
        public IList<BELRORA_ProjectProduct3Entity> ProjectList { get; set; }
    }
}
