/*
 * Defines a first-level material group with an optional integer Code, a Description and a
 * single-character ProductType.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// MalzemeGrup1
    /// Quataza - CRM_BELRORA_PRODUCTGROUP1
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_ProductGroup1Entity : NEntity
    {
        public BELRORA_ProductGroup1Entity() { }

        /// <summary>
        /// EID is Code as text, so Code 7 yields "7" and a missing Code yields an empty string.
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
        public virtual char ProductType { get; set; }
    }
}
