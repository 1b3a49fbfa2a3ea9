using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Complaint row joined with its product for the complaint lists, read by ComplaintId.
    /// </summary>
    public class BELRORA_ComplaintWithProductEntity : NEntity
    {
        public override string EID
        {
            get { return ComplaintId.ToString(); }
        }

        public virtual int ComplaintId { get; set; }

        /// <summary>
        /// Ticked in the list to approve or reject several complaints at once; not stored.
        /// </summary>
        public virtual bool? Selected { get; set; }

        public virtual int? CustomerId { get; set; }

        public virtual int? ProductId { get; set; }

        [SkipValidation]
        public virtual BELRORA_ProductExtEntity Product { get; set; }

        public virtual int ProductManagerId { get; set; }

        [EnumFilterDescriptor("ResultByte")]
        public virtual BELRORA_ComplaintResultEnum Result
        {
            get { return (BELRORA_ComplaintResultEnum)System.Enum.ToObject(typeof(BELRORA_ComplaintResultEnum), this.ResultByte); }
            set { this.ResultByte = (byte)value; }
        }

        public virtual byte ResultByte { get; set; }

        public virtual int? InsertUserId { get; set; }

        public virtual DateTime? InsertDate { get; set; }
    }
}
