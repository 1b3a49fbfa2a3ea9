/*
 * Filter for a visit report: customer, sub-reseller, party, project, event definition and a
 * visit-date range, all optional. Visit reason and product group are kept as nullable bytes, with
 * enum-typed properties that read and write through those bytes.
 */
using System;
using Dorlevel.CRM.Entity.Channel;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIVisit : RIBase
    {
        public virtual int? CustomerId { get; set; }
        public virtual CustomerLookupEntity Customer { get; set; }

        public virtual int? SubResellerId { get; set; }
        public virtual CustomerLookupEntity SubReseller { get; set; }

        /// <summary>
        /// Lower and upper ends of the visit-date range; either end may be left null on its own.
        /// </summary>
        public virtual DateTime? VisitDateLowerBound { get; set; }
        public virtual DateTime? VisitDateUpperBound { get; set; }
        public virtual PartyEntity Party { get; set; }
        public virtual int? PartyId { get; set; }
        public virtual BELRORA_ProjectMasterEntity Project { get; set; }
        public virtual int? ProjectId { get; set; }
        /// <summary>
        /// Reading turns VisitReasonByte into the enum with Enum.ToObject; writing null clears the
        /// byte, otherwise the enum value is stored cast to byte.
        /// </summary>
        public virtual VisitReasonResellerCustomerVisitEnum? VisitReason
        { 
            get { return this.VisitReasonByte.HasValue ? (VisitReasonResellerCustomerVisitEnum)Enum.ToObject(typeof(VisitReasonResellerCustomerVisitEnum), this.VisitReasonByte) : (VisitReasonResellerCustomerVisitEnum?)null; } 
            set { this.VisitReasonByte = value.HasValue ? (byte?)value.Value : (byte?)null; }
        }
        public virtual byte? VisitReasonByte { get; set; }
        /// <summary>
        /// Same byte-backed pattern as VisitReason, over ProductGroupByte.
        /// </summary>
        public virtual BELRORA_ProductGroupEnum? ProductGroup 
        { 
            get { return this.ProductGroupByte.HasValue ? (BELRORA_ProductGroupEnum)Enum.ToObject(typeof(BELRORA_ProductGroupEnum), this.ProductGroupByte) : (BELRORA_ProductGroupEnum?)null; }  
            set { this.ProductGroupByte = value.HasValue ? (byte?)value.Value : (byte?)null; }  
        }
        public virtual byte? ProductGroupByte { get; set; }
        public virtual EventDefEntity SEventDef { get; set; }
        /// <summary>
        /// Unlike the other ids in this filter, which are nullable ints, this id is a string.
        /// </summary>
        public virtual string SEventDefId { get; set; }
        public RIVisit()
            : base()
        { }
    }
}
