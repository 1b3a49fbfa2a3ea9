/*
 * Models a master project: id and name from its base, plus size, party, sponsor, builder,
 * reseller, lose reason and stamp fields, and child product groups, rivals and contacts. Each
 * enum-typed property is a view over a byte property that holds the stored value, and StatusStr
 * translates the Status enum. The constructor fills every child slot, single and list, so they
 * start empty rather than null. Five empty subclasses close NEnumStringType over one enum each.
 */
using System;
using System.Collections.Generic;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ProjectMasterEntity : IdCodeNameEntity, IOnlyHaveLastStamp
    {
        /// <summary>
        /// Creating the children here lets code add to the three lists, or set fields on the three
        /// single children, without a null check. The public setters can still replace any of them
        /// later.
        /// </summary>
        public BELRORA_ProjectMasterEntity()
        {
            ProjectProductGroup = new BELRORA_ProjectProductGroupEntity();
            ProjectProductGroupList = new List<BELRORA_ProjectProductGroupEntity>();
            ProjectRival = new BELRORA_ProjectRivalEntity();
            ProjectRivalList = new List<BELRORA_ProjectRivalEntity>();
            ProjectContact = new BELRORA_ProjectContactEntity();
            ProjectContactList = new List<BELRORA_ProjectContactEntity>();
        }

        public override string EID
        {
            // Code is the key, and EID is its decimal text; for example, Code 1050 gives "1050".
            get { return Code.ToString(); }
        }
    
        public override int Code { get; set; }

        [CRMDisplayName(LangCRMCustomization.ProjectName)]
        [NRequired]
        public override string Name { get; set; }

        /// <summary>
        /// Description has no storage of its own. Reading it returns Name and writing it overwrites
        /// Name, so the two can never differ.
        /// </summary>
        public override string Description { get { return Name; } set { Name = value; } }

        [CRMDisplayName(LangCRMCustomization.BusinessSize)]
        public virtual string BusinessSize { get; set; }

        [CRMDisplayName(LangCRM.Party)]
        public virtual int? PartyId { get; set; }

        [CRMDisplayName(LangCRM.Party)]
        public virtual PartyEntity Party { get; set; }

        [CRMDisplayName(LangCRM.Explanation)]
        public virtual string Explanation { get; set; }

        /// <summary>
        /// The string argument names the byte property below. The compiler does not check it, so
        /// renaming StructureTypeByte needs the same change here; the other enum properties follow
        /// the same pattern.
        /// </summary>
        [EnumFilterDescriptor("StructureTypeByte")]
        [CRMDisplayName(LangCRMCustomization.StructureType)]
        public virtual BELRORA_ProjectStructureTypeEnum StructureType
        {
            // Enum.ToObject converts any stored byte, including one that matches no named member,
            // so this getter does not throw on unexpected data.
            get { return (BELRORA_ProjectStructureTypeEnum)Enum.ToObject(typeof(BELRORA_ProjectStructureTypeEnum), StructureTypeByte); }
            set { StructureTypeByte = (byte)value; }
        }

        public virtual byte StructureTypeByte { get; set; }
        
        [CRMDisplayName(LangCRMCustomization.ProjectType)]
        [EnumFilterDescriptor("ProjectTypeByte")]
        public virtual BELRORA_ProjectTypeEnum ProjectType
        {
            get { return (BELRORA_ProjectTypeEnum)Enum.ToObject(typeof(BELRORA_ProjectTypeEnum), ProjectTypeByte); }
            // Setting the enum only writes its byte, so ProjectType and ProjectTypeByte are one
            // value seen two ways.
            set { ProjectTypeByte = (byte)value; }
        }

        public virtual byte ProjectTypeByte { get; set; }

        [EnumFilterDescriptor("BusinessSizeUnitByte")]
        [CRMDisplayName(LangCRM.BusinessSizeUnit)]
        public virtual BELRORA_BusinessSizeUnitEnum BusinessSizeUnit
        {
            get { return (BELRORA_BusinessSizeUnitEnum)Enum.ToObject(typeof(BELRORA_BusinessSizeUnitEnum), BusinessSizeUnitByte); }
            set { BusinessSizeUnitByte = (byte)value; }
        }

        public virtual byte BusinessSizeUnitByte { get; set; }

        [EnumFilterDescriptor("StatusByte")]
        [CRMDisplayName(LangCRM.Status)]
        public virtual BELRORA_MasterProjectStatusEnum Status
        {
            get { return (BELRORA_MasterProjectStatusEnum)Enum.ToObject(typeof(BELRORA_MasterProjectStatusEnum), StatusByte); }
            set { StatusByte = (byte)value; }
        }

        public virtual byte StatusByte { get; set; }

        /// <summary>
        /// Computed from Status on each read, with no setter.
        /// </summary>
        [CRMDisplayName(LangCRM.Status)]
        public virtual string StatusStr { get { return Status.CrmLangTranslate(); } }

        /// <summary>
        /// A separate nullable byte. Nothing in this class reads it or links it to StatusByte.
        /// </summary>
        public virtual byte? NewStatusByte { get; set; }
        
        [CRMDisplayName(LangCRMCustomization.Sponsor)]
        public virtual string Sponsor { get; set; }

        [CRMDisplayName(LangCRMCustomization.Builder)]
        public virtual string Builder { get; set; }

        /// <summary>
        /// Each id here and its matching reference (ResellerId and Reseller, PartyId and Party,
        /// LoseReasonId and LoseReason) is an independent property. Setting an id does not load or
        /// change the reference.
        /// </summary>
        public virtual int? ResellerId { get; set; }

        [CRMDisplayName(LangCRM.ContactedForService)]
        [SkipValidation]
        public virtual CustomerLookupEntity Reseller { get; set; }

        [SkipValidation]
        [CRMDisplayName(LangCRM.WinLoseReason)]
        public virtual WinLoseReasonEntity LoseReason { get; set; }
        public virtual int? LoseReasonId { get; set; }

        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }
        public virtual int? InsertUserId { get; set; }
        public virtual DateTime? InsertDate { get; set; }
        public virtual bool NoAutoStamp { get; set; }
        [SkipValidation]
        public virtual PartyEntity LastUser { get; set; }
        [SkipValidation]
        public virtual PartyEntity InsertUser { get; set; }

        /// <summary>
        /// Each single child sits beside its list; nothing here adds it to the list.
        /// </summary>
        public virtual BELRORA_ProjectProductGroupEntity ProjectProductGroup { get; set; }
        public virtual List<BELRORA_ProjectProductGroupEntity> ProjectProductGroupList { get; set; }

        public virtual BELRORA_ProjectRivalEntity ProjectRival { get; set; }
        public virtual List<BELRORA_ProjectRivalEntity> ProjectRivalList { get; set; }
        
        public virtual BELRORA_ProjectContactEntity ProjectContact { get; set; }
        public virtual List<BELRORA_ProjectContactEntity> ProjectContactList { get; set; }
    }

    /// <summary>
    /// Each of these classes only fixes the generic argument of NEnumStringType, giving a
    /// non-generic type for one enum; they add no members.
    /// </summary>
    public class NEnumProjectStructureType : NEnumStringType<BELRORA_ProjectStructureTypeEnum>
    {

    }

    public class NEnumProjectType : NEnumStringType<BELRORA_ProjectTypeEnum>
    {
    }

    public class NEnumProjectProductGroupType : NEnumStringType<BELRORA_ProductGroupEnum>
    {
    }

    public class NEnumMasterProjectStatus : NEnumStringType<BELRORA_MasterProjectStatusEnum>
    {
    }

    public class NEnumBusinessSizeUnit : NEnumStringType<BELRORA_BusinessSizeUnitEnum>
    {
    }
}
