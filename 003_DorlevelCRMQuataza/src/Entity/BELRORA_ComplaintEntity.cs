/*
 * Models one customer complaint as a mapped entity. It holds plain text fields for site and
 * product findings, customer and party references kept both as ids and as objects, and stamp
 * fields. Status and result are stored as bytes and exposed as enums and translated text. Status
 * and Result read and write StatusByte and ResultByte, and StatusStr and ResultStr translate those
 * enums on each read, so the two bytes are the only stored state behind these four views. EID is
 * the complaint id as text.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using System.ComponentModel.DataAnnotations;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity.Attributes;


namespace Dorlevel.CRM.Quataza.Entity
{
	public class BELRORA_ComplaintEntity : NEntity, IHaveCRMStamp
	{
		#region Properties
		public virtual int ComplaintId
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.Explanation)]
		public virtual string Explanation
		{
			get;
			set;
		}
		
		/// <summary>
		/// Customer and CustomerId are separate properties: setting Customer leaves CustomerId as
		/// it was, and the reverse is also true.
		/// </summary>
		[NLookup]
		[SkipValidation]
		[CRMDisplayName(LangCRMCustomization.Customer)]
		public virtual CustomerSimpleEntity Customer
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
		/// ComplaintDate is a non-nullable DateTime, so a new instance holds DateTime.MinValue
		/// until it is set, while ComplaintCloseDate below may stay null.
		/// </summary>
		public virtual DateTime ComplaintDate
		{
			get;
			set;
		}

        public virtual DateTime? ComplaintCloseDate
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRMCustomization.Address)]
        public virtual string Address
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRMCustomization.Phone)]
        public virtual string Phone
        {
            get;
            set;
        }

        /// <summary>
        /// PartyId and Party are independent in the same way as CustomerId and Customer, and this
        /// class does not sync them.
        /// </summary>
        public virtual int? PartyId
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRM.Party)]
        public virtual PartyEntity Party
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRMCustomization.OldSurface)]
        public virtual string OldSurface
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRMCustomization.OtherSurface)]
        public virtual string OtherSurface
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRMCustomization.OtherGroundPreparation)]
        public virtual string OtherGroundPreparation
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRMCustomization.OtherProductComplaint)]
        public virtual string OtherProductComplaint
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRMCustomization.SiteObservation)]
        public virtual string SiteObservation
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRMCustomization.Notes)]
        public virtual string Notes
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRMCustomization.Decision)]
        public virtual string Decision
        {
            get;
            set;
        }

        #region IStampable members
        /// <summary>
        /// These stamp fields are plain storage. The class fills none of them itself and only
        /// stores NoAutoStamp, and the user objects are not tied to the user ids.
        /// </summary>
        public virtual int? LastUserId
        {
            get;
            set;
        }

        [SkipValidation]
        [NLookup]
        public virtual PartyEntity LastUser
        {
            get;
            set;
        }

        public virtual System.DateTime? InsertDate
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

        [SkipValidation]
        [NLookup]
        public virtual PartyEntity InsertUser
        {
            get;
            set;
        }

        public virtual int? AccountId
        {
            get;
            set;
        }

        public virtual bool NoAutoStamp
        {
            get;
            set;
        }

        #endregion IStampable members

        /// <summary>
        /// These choice fields are plain strings, unlike the int-keyed lookup entities, and nothing
        /// in this class parses or checks them.
        /// </summary>
        public virtual string ApplicationSurface
        {
            get;
            set;
        }

        public virtual string GroundPreparation
        {
            get;
            set;
        }

        public virtual string ProductComplaint
        {
            get;
            set;
        }

        public virtual string Application
        {
            get;
            set;
        }

        public virtual string PackageComplaint
        {
            get;
            set;
        }

        /// <summary>
        /// EnumFilterDescriptor names StatusByte, the stored field behind this enum view.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Status)]
        [EnumFilterDescriptor("StatusByte")]
		public virtual BELRORA_ComplaintStatusEnum Status
		{
            get
            {
                // Enum.ToObject wraps whatever byte is stored, so a StatusByte that matches no
                // member still yields a value rather than an exception.
                return (BELRORA_ComplaintStatusEnum)Enum.ToObject(typeof(BELRORA_ComplaintStatusEnum), this.StatusByte);
            }
            set
            {
                // The setter narrows the enum to a byte, so reading Status right after setting it
                // goes back through StatusByte.
                this.StatusByte = (byte)value;
            }
		}
        public virtual byte StatusByte
        {
            get;
            set;
        }
        /// <summary>
        /// StatusStr has no setter and is recomputed from Status through
        /// LangTranslator.CrmLangTranslate on each read.
        /// </summary>
        public virtual string StatusStr
        {
            get { return LangTranslator.CrmLangTranslate(this.Status); }
        }

        /// <summary>
        /// Result mirrors Status: ResultByte holds the value, the getter converts it with
        /// Enum.ToObject, and the setter casts it back to byte.
        /// </summary>
        [EnumFilterDescriptor("ResultByte")]
        [CRMDisplayName(LangCRMCustomization.Result)]
		public virtual BELRORA_ComplaintResultEnum Result
		{
			get 
            {
                return (BELRORA_ComplaintResultEnum)Enum.ToObject(typeof(BELRORA_ComplaintResultEnum), this.ResultByte);
			}
            set 
            {
                this.ResultByte = (byte)value;
			}
		}
        public virtual byte ResultByte
        {
            get;
            set;
        }
        /// <summary>
        /// ResultStr is read-only and translated on every read, so it follows ResultByte.
        /// </summary>
        public virtual string ResultStr
        {
            get { return LangTranslator.CrmLangTranslate(this.Result); }
        }

        /// <summary>
        /// ProductManagerId is a non-nullable int, so a complaint where it was never set holds 0.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.ProductManagerId)]
        public virtual int ProductManagerId
        {
            get;
            set;
        }

        public virtual string Role
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRM.ContactPerson)]
        public virtual string ContactPerson
        {
            get;
            set;
        }


		#endregion Properties

        /// <summary>
        /// EID is ComplaintId as text: complaint 42 gives "42", and an unsaved instance with id 0
        /// gives "0".
        /// </summary>
        public override string EID
        {
            get
            {
                return ComplaintId.ToString();
            }
        }

	}
}
