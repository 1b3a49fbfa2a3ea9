/*
 * Models a project with a numeric Code, a name, a project code, a builder, a reseller and
 * sub-reseller, dates, a delivery address choice, a master project, an owning party, and insert
 * and last-change stamps. Status is not stored as an enum: it lives in StatusByte, and the Status
 * property converts to and from that byte. StatusStr translates the current Status through
 * LangTranslator on each read. Description is an alias for Name, so the two always read the same
 * text.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using System;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Projes Bilgileri
    /// Quataza - CRM_BELRORA_PROJECT
    /// TableCode : 38
    /// DefaultCode (Default Deger : ) : BELRORA_PRJ
    /// Tablo unique alanlarin kendi icerisinde uniqe oldugu kontrol edilir (GROUP BY)
    /// </summary>
    public class BELRORA_ProjectEntity : IdCodeNameEntity, IOnlyHaveLastStamp
    {
        /// <summary>
        /// EID is the integer Code as text, so Code 15 yields "15".
        /// </summary>
        public override string EID
        {
            get
            {
                return Code.ToString();
            }

        }

        public override int Code { get; set; }


        [CRMDisplayName(LangCRMCustomization.Entity_Project_ProjectName)]
        public override string Name { get; set; }

        /// <summary>
        /// Reads and writes go straight to Name, so setting Description replaces Name.
        /// </summary>
        public override string Description
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        [CRMDisplayName(LangCRMCustomization.Entity_Project_Code)]
        [NStringLength(15)]
        public virtual string ProjectCode { get; set; }


        [CRMDisplayName(LangCRMCustomization.Entity_Project_Builder)] // Yüklenici
        public virtual string Builder { get; set; }

        /// <summary>
        /// ReSeller=> Bayi
        /// </summary>
        public virtual Nullable<int> ResellerId { get; set; }

        public virtual Nullable<int> OldResellerId { get; set; }

        /// <summary>
        /// Reseller and SubReseller are lookup objects kept beside ResellerId and SubResellerId,
        /// and the class does not sync the ids with the objects.
        /// </summary>
        [CRMDisplayName(LangCRM.Entity_Reseller_ResellerName)] //Bayi    
        [NLookup]
        [SkipValidation]
        public virtual CustomerLookupEntity Reseller { get; set; }

        [SkipValidation]
        [NLookup]
        [CRMDisplayName(LangCRMCustomization.Entity_Project_SubReseller)] // Alt Bayi
        public virtual CustomerLookupEntity SubReseller { get; set; }
        public virtual Nullable<int> SubResellerId { get; set; }


        [CRMDisplayName(LangCRM.Entity_CompanyGroup_StartDate)]
        public virtual Nullable<DateTime> StartDate { get; set; }

        [CRMDisplayName(LangCRM.Entity_CompanyGroup_EndDate)]
        public virtual Nullable<DateTime> EndDate { get; set; }

        [CRMDisplayName(LangCRMCustomization.Entity_Project_RequestDate)] // Talep Tarihi
        public virtual Nullable<DateTime> RequestDate { get; set; }

        [CRMDisplayName(LangCRMCustomization.Entity_Project_ApprovalDate)]// Talep Onay Tarihi
        public virtual Nullable<DateTime> ApprovalDate { get; set; }

        /// <summary>
        /// isNewDeliveryAddress, NewDeliveryAddressId and NewDeliveryAddress are independent
        /// properties, and nothing here derives one from another.
        /// </summary>
        public virtual Nullable<bool> isNewDeliveryAddress { get; set; }

        public virtual Nullable<int> NewDeliveryAddressId { get; set; }

        public virtual BELRORA_DeliveryAddressEntity NewDeliveryAddress { get; set; }


        [CRMDisplayName(LangCRM.Entity_Opportunity_Status)]
        [EnumFilterDescriptor("StatusByte")]
        public virtual BELRORA_ProjectStatusEnum Status
        {
            // Enum.ToObject turns the stored byte into the enum without checking that it names a
            // defined member. StatusByte 2 yields the member with value 2, or an unnamed value if
            // no member has it.
            get { return (BELRORA_ProjectStatusEnum)Enum.ToObject(typeof(BELRORA_ProjectStatusEnum), this.StatusByte); }
            // The cast to byte keeps only the low eight bits under unchecked arithmetic, so enum
            // values outside 0 to 255 would not round-trip.
            set { this.StatusByte = (byte)value; }
        }

        public virtual string StatusStr
        {
            get
            {
                return LangTranslator.CrmLangTranslate(Status);
            }
        }

        /// <summary>
        /// StatusByte is the stored value behind Status, and the EnumFilterDescriptor attribute on
        /// Status names this property.
        /// </summary>
        public virtual byte StatusByte { get; set; }

        public virtual int PartyId { get; set; }

        public virtual PartyEntity Party { get; set; }

        public virtual Nullable<int> MasterProjectId { get; set; }

        [SkipValidation]
        public virtual BELRORA_ProjectMasterEntity MasterProject { get; set; }

        [CRMDisplayName(LangCRMCustomization.Entity_Project_IsEtics)]
        public virtual Nullable<bool> IsEtics { get; set; }

        public virtual Nullable<int> LastUserId { get; set; }
        public virtual Nullable<DateTime> LastDate { get; set; }
        public virtual Nullable<int> InsertUserId { get; set; }
        public virtual Nullable<DateTime> InsertDate { get; set; }

        public virtual bool NoAutoStamp { get; set; }


        [NLookup]
        [SkipValidation]
        public virtual PartyEntity LastUser { get; set; }

        [NLookup]
        [SkipValidation]
        public virtual PartyEntity InsertUser { get; set; }
    }
}
