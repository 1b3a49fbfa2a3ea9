/*
 * Records one product extermination tied to a complaint, customer and product, with its type,
 * location, date and quantity. Reason and status each exist twice, as a nullable byte id and as a
 * byte backing an enum view, and the two are not linked. The Str properties either print the ids
 * or translate the enums. The nested byte enums and their NEnumStringType subclasses define the
 * reason and status values.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using System.ComponentModel.DataAnnotations;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
	public class BELRORA_ProductExterminationEntity : NEntity, IOnlyHaveLastStamp
	{
        public override string EID
        {
            get { return ExterminationId.ToString(); }
        }

        public virtual int ExterminationId
		{
			get;
			set;
		}
		
		public virtual int? ComplaintId
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.ExterminationType)]
		public virtual string ExterminationType
		{
			get;
			set;
		}

		/// <summary>
		/// ExterminationReasonId is stored apart from ExterminationReasonByte, and setting
		/// ExterminationReason changes only the byte, never this id.
		/// </summary>
		[CRMDisplayName(LangCRMCustomization.ExterminationReason)]
		public virtual byte? ExterminationReasonId
		{
			get;
			set;
		}


        [EnumFilterDescriptor("ExterminationReasonByte")]
		public virtual ExterminationReasonEnum ExterminationReason
		{
			get 
            {
                // A new row holds byte 0, which no member carries, so Enum.ToObject returns the
                // unnamed value 0 rather than failing.
                return (ExterminationReasonEnum)Enum.ToObject(typeof(ExterminationReasonEnum), this.ExterminationReasonByte);
			}
            set 
            {
                // Casting a byte-based enum to byte loses nothing, so Reason3 stores 3 and reads
                // back as Reason3.
                this.ExterminationReasonByte = (byte)value;
			}
		}

		/// <summary>
		/// Reads the nullable id, not the enum: ExterminationReasonId 2 gives "2" whatever
		/// ExterminationReason holds.
		/// </summary>
		public virtual string StrExterminationReasonId
		{
			get 
            {
                return ExterminationReasonId.ToString();
			}
		}

		public virtual byte ExterminationReasonByte
		{
			get;
			set;
		}
		
		/// <summary>
		/// StatusId is a nullable byte kept apart from StatusByte. Status and StrStatus use
		/// StatusByte while StrStatusId uses StatusId, so the two texts can disagree.
		/// </summary>
		[CRMDisplayName(LangCRMCustomization.ExterminationStatus)]
		public virtual byte? StatusId
		{
			get;
			set;
        }

        [EnumFilterDescriptor("StatusByte")]
		[CRMDisplayName(LangCRM.Status)]
		public virtual StatusEnum Status
		{
            get
            {
                // As with the reason, StatusByte 0 matches none of the members 1 to 5 and comes
                // back as an unnamed StatusEnum value.
                return (StatusEnum)Enum.ToObject(typeof(StatusEnum), this.StatusByte);
            }
            set
            {
                this.StatusByte = (byte)value;
            }
		}

		/// <summary>
		/// Translated from Status on each read, so it changes whenever StatusByte does.
		/// </summary>
		public virtual string StrStatus
		{
			get 
            {
                return LangTranslator.CrmLangTranslate(this.Status);
			}
		}
		
		public virtual string StrStatusId
		{
			get 
            {
                return StatusId.ToString();
			}
		}
		
		public virtual byte StatusByte
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.ExterminationLocation)]
		public virtual string ExterminationLocation
		{
			get;
			set;
		}
		
		[NDataType(DataType.Date)]
		[CRMDisplayName(LangCRMCustomization.ExterminationDate)]
		public virtual DateTime? ExterminationDate
		{
			get;
			set;
        }

        public virtual int? CustomerId
        {
            get;
            set;
        }
		
		/// <summary>
		/// ProductId and Product are set independently, and nothing here copies one into the other.
		/// </summary>
		[CRMDisplayName(LangCRM.Product)]
		public virtual int?  ProductId
		{
			get;
			set;
		}
		
		[SkipValidation]
		[CRMDisplayName(LangCRMCustomization.ProductName)]
		public virtual ProductSimpleEntity Product
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.Quantity)]
		public virtual int? ExterminationQuantity
		{
			get;
			set;
        }
        #region IStampable members
        /// <summary>
        /// LastUser and InsertUser below are separate object references that the class does not tie
        /// to LastUserId or InsertUserId.
        /// </summary>
        public virtual int? LastUserId
        {
            get;
            set;
        }

        public virtual System.DateTime? LastDate
        {
            get;
            set;
        }

        public virtual int? InsertUserId
        {
            get;
            set;
        }

        public virtual System.DateTime? InsertDate
        {
            get;
            set;
        }

        public virtual bool NoAutoStamp
        {
            get;
            set;
		}
    	#endregion 


        [NLookup]
        [SkipValidation]
        public virtual PartyEntity LastUser
		{
			get;
			set;
		}

        [NLookup]
        [SkipValidation]
        public virtual PartyEntity InsertUser
        {
            get;
            set;
        }

        #region Enums

        /// <summary>
        /// Sebep Enumu
        /// </summary>
        public enum ExterminationReasonEnum : byte
        {
            /// <summary>
            /// Each member's NDBValue byte equals its numeric value, so the stored byte and the
            /// enum value are the same number.
            /// </summary>
            [CRMDisplayName(LangCRMCustomization.Reason1)]
            [NDBValue((byte)1)]
            Reason1 = 1,

            [CRMDisplayName(LangCRMCustomization.Reason2)]
            [NDBValue((byte)2)]
            Reason2 = 2,

            [CRMDisplayName(LangCRMCustomization.Reason3)]
            [NDBValue((byte)3)]
            Reason3 = 3,
        }

        public class NEnumExterminationReason : NEnumStringType<ExterminationReasonEnum>
        {
        }

        /// <summary>
        /// Durum Enumu
        /// </summary>
        public enum StatusEnum : byte
        {
            /// <summary>
            /// Status values run from 1 to 5, and each NDBValue matches its number.
            /// </summary>
            [CRMDisplayName(LangCRMCustomization.New)]
            [NDBValue((byte)1)]
            New = 1,

            [CRMDisplayName(LangCRMCustomization.Approve)]
            [NDBValue((byte)2)]
            Approve = 2,

            [CRMDisplayName(LangCRMCustomization.Reject)]
            [NDBValue((byte)3)]
            Reject = 3,

            [CRMDisplayName(LangCRMCustomization.InvoiceRequest)]
            [NDBValue((byte)4)]
            InvoiceRequest = 4,

            [CRMDisplayName(LangCRMCustomization.InvoiceReceived)]
            [NDBValue((byte)5)]
            InvoiceReceived = 5,
        }

        public class NEnumStatus : NEnumStringType<StatusEnum>
        {
        }

        #endregion

    }
}
