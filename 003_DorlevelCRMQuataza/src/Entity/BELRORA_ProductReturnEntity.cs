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
    /// Product return of a reseller, possibly raised from a complaint. Its products are
    /// BELRORA_ProductReturnProductEntity rows that point back by ProductReturnId.
    /// </summary>
    public class BELRORA_ProductReturnEntity : NEntity, IOnlyHaveLastStamp
    {
        public override string EID
        {
            get { return Code.ToString(); }
        }

        public virtual int Code { get; set; }

        public virtual int? ComplaintId { get; set; }

        public virtual int? ResellerCustomerId { get; set; }

        [CRMDisplayName(LangCRM.ResellerCustomer)]
        [NLookup]
        [SkipValidation]
        public virtual CustomerLookupEntity ResellerCustomer { get; set; }

        public virtual string Telephone { get; set; }

        public virtual string ContactPerson { get; set; }

        public virtual string Address { get; set; }

        public virtual string Explanation { get; set; }

        /// <summary>
        /// Status is not stored on its own; StatusByte holds the value.
        /// </summary>
        [CRMDisplayName(LangCRM.Status)]
        [EnumFilterDescriptor("StatusByte")]
        public virtual StatusEnum Status
        {
            get { return (StatusEnum)System.Enum.ToObject(typeof(StatusEnum), this.StatusByte); }
            set { this.StatusByte = (byte)value; }
        }

        public virtual byte StatusByte { get; set; }

        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }
        public virtual int? InsertUserId { get; set; }
        public virtual DateTime? InsertDate { get; set; }
        public virtual bool NoAutoStamp { get; set; }

        public enum StatusEnum : byte
        {
            [CRMDisplayName(LangCRMCustomization.New)]
            [NDBValue((byte)1)]
            New = 1,
        }

        public class NEnumStatus : NEnumStringType<StatusEnum>
        {
        }
    }
}
