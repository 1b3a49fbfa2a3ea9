/*
 * Filter for the project report, which WProjectReportDAO.GetProjectData turns into WHERE
 * conditions, one for each field that is set. Project type and status are stored as nullable
 * bytes, and enum-typed properties convert to and from them; the DAO reads only the byte fields.
 */
using System;
using Dorlevel.CRM.Entity.Channel;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIProject : RIBase
    {
        public virtual int? NodeId { get; set; }
        public virtual NodeEntity Node { get; set; }
        public virtual BELRORA_ProjectMasterEntity MasterProject { get; set; }
        public virtual int? MasterProjectId { get; set; }
        /// <summary>
        /// Reading converts ProjectTypeByte with Enum.ToObject, so a byte with no named member
        /// still gives that numeric value; setting null clears the byte, and any other value is
        /// stored cast to byte.
        /// </summary>
        public virtual BELRORA_ProjectTypeEnum? ProjectType
        {
            get { return this.ProjectTypeByte.HasValue ? (BELRORA_ProjectTypeEnum)Enum.ToObject(typeof(BELRORA_ProjectTypeEnum), this.ProjectTypeByte) : (BELRORA_ProjectTypeEnum?)null; }
            set { this.ProjectTypeByte = value.HasValue ? (byte?)value.Value : (byte?)null; }
        }
        public virtual byte? ProjectTypeByte { get; set; }
        /// <summary>
        /// Same byte-backed pattern as ProjectType; GetProjectData filters on ProjectStatusByte, so
        /// this enum's numeric value is what reaches STATUSID.
        /// </summary>
        public virtual BELRORA_ProjectStatusEnum? ProjectStatus
        {
            get { return this.ProjectStatusByte.HasValue ? (BELRORA_ProjectStatusEnum)Enum.ToObject(typeof(BELRORA_ProjectStatusEnum), this.ProjectStatusByte) : (BELRORA_ProjectStatusEnum?)null; }
            set { this.ProjectStatusByte = value.HasValue ? (byte?)value.Value : (byte?)null; }
        }
        public virtual byte? ProjectStatusByte { get; set; }
        public virtual PartyEntity Party { get; set; }
        public virtual int? PartyId { get; set; }

        public virtual int? ResellerId { get; set; }
        public virtual CustomerLookupEntity Reseller { get; set; }

        public virtual int? SubResellerId { get; set; }
        public virtual CustomerLookupEntity SubReseller { get; set; }

        /// <summary>
        /// Inclusive bounds: GetProjectData compares with &gt;= and &lt;= after SQL Server converts
        /// the text to DATE with style 104 (dd.mm.yyyy), so the time of day plays no part.
        /// </summary>
        public virtual DateTime? StartDateLowerBound { get; set; }
        public virtual DateTime? StartDateUpperBound { get; set; }

        public virtual DateTime? EndDateLowerBound { get; set; }
        public virtual DateTime? EndDateUpperBound { get; set; }

        public RIProject()
            : base()
        { }
    }
}
