/*
 * Defines a report-type lookup row, a string-enum binding for BELRORA_ExcelReportTypeEnum, and the
 * Excel report row. The report row stores its type as a byte and exposes it as the enum and as
 * translated text. It also carries file info, an attachment list, a node, an account and insert
 * and last stamps.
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
using Dorlevel.Common.Mvc.Controls.Model;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.DefinitionsDetail;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ExcelReportTypeEntity : NEntity
    {
        /// <summary>
        /// Identity is the numeric ReportTypeId as text.
        /// </summary>
        public override string EID{ get { return ReportTypeId.ToString(); } }

        public virtual int ReportTypeId { get; set; }

        public virtual string ReportTypeDesc { get; set; }
    }

    /// <summary>
    /// Binds BELRORA_ExcelReportTypeEnum to NEnumStringType and adds no members.
    /// </summary>
    public class NEnumBELRORA_ExcelReportType : NEnumStringType<BELRORA_ExcelReportTypeEnum>
    { }

    public class BELRORA_ExcelReportsEntity : NEntity, IHaveCRMStamp
    {
        public virtual int ReportId { get; set; }
        public virtual int? NodeId { get; set; }
        public virtual NodeEntity Node { get; set; }

        public virtual string ExcelReportId { get; set; }

        public virtual BELRORA_ExcelReportTypeEntity ExcelReportType { get; set; }

        [CRMDisplayName(LangCRMCustomization.FilePath)]
        public virtual string FilePath { get; set; }
        [CRMDisplayName(LangCRMCustomization.FileName)]
        public virtual string FileName { get; set; }
        /// <summary>
        /// Not virtual, unlike the other members.
        /// </summary>
        public List<AjaxUplodFileModel> Attachments { get; set; }

        [CRMDisplayName(LangCRMCustomization.ReportType)]
        [EnumFilterDescriptor("ReportTypeByte")]
        public virtual BELRORA_ExcelReportTypeEnum ReportType
        {
            // Enum.ToObject accepts any byte, so a stored value with no named member comes back as
            // an unnamed enum value rather than an error.
            get { return (BELRORA_ExcelReportTypeEnum)Enum.ToObject(typeof(BELRORA_ExcelReportTypeEnum), this.ReportTypeByte); }
            // Assigning ReportType only writes ReportTypeByte. The byte is the single store behind
            // both the enum and the text.
            set { this.ReportTypeByte = (byte)value; }
        }
        public virtual byte ReportTypeByte { get; set; }
        /// <summary>
        /// Read-only. It translates the current enum value on every read.
        /// </summary>
        public virtual string ReportTypeStr { get { return LangTranslator.CrmLangTranslate(this.ReportType); } }


        /// <summary>
        /// These stamp fields, with NoAutoStamp, are the members that IHaveCRMStamp asks for.
        /// </summary>
        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }
        public virtual bool NoAutoStamp { get; set; }
        public virtual int? InsertUserId { get; set; }
        public virtual DateTime? InsertDate { get; set; }

        [CRMDisplayName(LangCRM.Customer)]
        public virtual int? AccountId { get; set; }

        /// <summary>
        /// Identity is ReportId as text.
        /// </summary>
        public override string EID{ get { return ReportId.ToString(); } }
    }
}
