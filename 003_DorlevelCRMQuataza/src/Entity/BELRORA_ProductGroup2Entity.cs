/*
 * Defines a second-level material group: a Code, Description and ProductType as at the first
 * level, plus an optional GroupCodeId.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// MalzemeGrup2
    /// Quataza - CRM_BELRORA_PRODUCTGROUP2
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_ProductGroup2Entity : NEntity
    {
        public BELRORA_ProductGroup2Entity() { }

        /// <summary>
        /// EID is Code alone, so two rows with the same Code under different GroupCodeId values
        /// yield the same EID.
        /// </summary>
        public override string EID
        {
            get
            {
                return Code.ToString();
            }

        }

        public virtual Nullable<int> Code { get; set; }
        public virtual string Description { get; set; }

        public virtual Nullable<int> GroupCodeId { get; set; }
        public virtual char ProductType { get; set; }

    }
}
