/*
 * A node target row keyed by Code. It holds a node and product group, four pairs of nullable tone
 * and amount values, a period stored as a byte and exposed as the enum and translated text, and a
 * year.
 */
using System;

using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;

using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Entity.Attributes;

using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Entity.Crm.Staff;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_NodeTargetEntity : NEntity
    {
        /// <summary>
        /// EID is Code as text, so two rows with the same Code are the same for EID purposes.
        /// </summary>
        public override string EID { get { return this.Code.ToString(); } }

        public virtual int Code { get; set; }

        /// <summary>
        /// The stored key column, read back with the same value as Code; the grids sort by it.
        /// </summary>
        public virtual int PKID { get; set; }

        [CRMDisplayName(LangCRMCustomization.Node)]
        public virtual string Node { get; set; } // M_NODE

        /// <summary>
        /// NodeId is a nullable key, while Node is the display text. They are separate columns and
        /// neither is derived from the other.
        /// </summary>
        public virtual int? NodeId { get; set; } // NODE_ID

        [CRMDisplayName(LangCRMCustomization.Product_Group)]
        public virtual string ProductGroup { get; set; } // M_GROUP 
        
        /// <summary>
        /// Four tone/amount pairs; any of them may be null.
        /// </summary>
        public virtual double? Tone1 { get; set; } // M_TONE1
        public virtual double? Amount1 { get; set; } // M_AMOUNT1
        public virtual double? Tone2 { get; set; } // M_TONE2
        public virtual double? Amount2 { get; set; } // M_AMOUNT2
        public virtual double? Tone3 { get; set; } // M_TONE3
        public virtual double? Amount3 { get; set; } // M_AMOUNT3
        public virtual double? Tone4 { get; set; } // M_TONE4
        public virtual double? Amount4 { get; set; } // M_AMOUNT4
        [CRMDisplayName(LangCRMCustomization.D9)]
        [EnumFilterDescriptor("PeriodByte")]
        public virtual BELRORA_TargetPeriodEnum Period
        {
            // Any stored byte converts, including one with no named enum member.
            get { return (BELRORA_TargetPeriodEnum)Enum.ToObject(typeof(BELRORA_TargetPeriodEnum), this.PeriodByte); }
            // The enum is only a view. Setting Period writes PeriodByte, the stored value.
            set { this.PeriodByte = (byte)value; }
        }  // M_PERIOD
        [CRMDisplayName(LangCRMCustomization.D9)]
        public virtual byte PeriodByte { get; set; }
        [CRMDisplayName(LangCRMCustomization.D9)]
        public virtual string PeriodStr { get { return LangTranslator.CrmLangTranslate(this.Period); } }

        [CRMDisplayName(LangCRM.Year)]
        public virtual int? Year { get; set; } // M_YEAR 
    }
}
