/*
 * A target header row built on IdCodeNameEntity. It holds a period stored as a byte and exposed as
 * the enum, an optional year, a file list, and last and insert stamp fields.
 */
using System;
using System.Collections.Generic;

using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;

using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Entity.Channel;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.DefinitionsDetail;

using Dorlevel.Common.Mvc.Controls.Model;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_TargetEntity : IdCodeNameEntity, IOnlyHaveLastStamp
    {
        [CRMDisplayName(LangCRMCustomization.D9)]
        [EnumFilterDescriptor("PeriodByte")]
        public virtual BELRORA_TargetPeriodEnum Period
        {
            // Any byte converts back, even one with no named enum member.
            get { return (BELRORA_TargetPeriodEnum)Enum.ToObject(typeof(BELRORA_TargetPeriodEnum), this.PeriodByte); }
            // Writing Period only updates PeriodByte, the stored value.
            set { this.PeriodByte = (byte)value; }
        }

        public virtual byte PeriodByte { get; set; }
        
        public virtual int? Year { get; set; } 

        /// <summary>
        /// Not virtual, unlike the persisted members around it.
        /// </summary>
        public List<AjaxUplodFileModel> Files { get; set; }

        // IOnlyHaveLastStamp
        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }

        /// <summary>
        /// The insert stamps and NoAutoStamp are declared here alongside the last stamp fields.
        /// </summary>
        public virtual int? InsertUserId { get; set; }
        public virtual DateTime? InsertDate { get; set; }
        public virtual bool NoAutoStamp { get; set; }
    }
}
