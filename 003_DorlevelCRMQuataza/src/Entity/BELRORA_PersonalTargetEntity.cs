/*
 * A personal target row keyed by Code. It holds node text, party code and name, one nullable tone
 * and amount pair, and a period stored as a byte and shown as the enum and translated text. It
 * also holds an optional year.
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
    public class BELRORA_PersonalTargetEntity : NEntity
    {
        public override string EID
        { get { return this.Code.ToString(); } }


        public virtual int Code { get; set; }

        /// <summary>
        /// The stored key column, read back with the same value as Code; the grids sort by it.
        /// </summary>
        public virtual int PKID { get; set; }

        [CRMDisplayName(LangCRMCustomization.Node)]
        public virtual string Node { get; set; } // M_NODE

        [CRMDisplayName(LangCRM.PartyCode)]
        public virtual string PartyCode { get; set; } // PARTY_CODE

        [CRMDisplayName(LangCRM.PartyName)]
        public virtual string PartyName { get;  set; }

        /// <summary>
        /// Tone and Amount are nullable, so either may be missing.
        /// </summary>
        public virtual double? Tone { get; set; } // M_TONE

        public virtual double? Amount { get; set; } // M_AMOUNT 

        [CRMDisplayName(LangCRMCustomization.D9)]
        [EnumFilterDescriptor("PeriodByte")]
        public virtual BELRORA_TargetPeriodEnum Period
        {
            // Converts the stored byte back to the enum. Values with no named member still
            // convert.
            get { return (BELRORA_TargetPeriodEnum)Enum.ToObject(typeof(BELRORA_TargetPeriodEnum), this.PeriodByte); }
            // Setting Period only updates PeriodByte.
            set { this.PeriodByte = (byte)value; }
        }  // M_PERIOD  -- TR, TM C_P_201502 C_Y_2015 
        [CRMDisplayName(LangCRMCustomization.D9)]
        public virtual byte PeriodByte { get; set; }
        [CRMDisplayName(LangCRMCustomization.D9)]
        public virtual string PeriodStr { get { return LangTranslator.CrmLangTranslate(this.Period); } }

        [CRMDisplayName(LangCRM.Year)]
        public virtual int? Year { get; set; } // M_YEAR 
    }
}
