/*
 * One product-group row of a project, keyed by the project id and a nullable product-group byte.
 * ProductGroup and Status are enum views over byte fields, with string forms translated on read.
 * Equality, hashing and EID all build on the same two key parts.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;


namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ProjectProductGroupEntity : NEntity, IOnlyHaveLastStamp
    {
        public virtual int ProjectId { get; set; }

        public virtual string ProductGroupStr
        {
            get
            {
                return ProductGroup.CrmLangTranslate();
            }
        }

        [CRMDisplayName((LangCRM)LangCRMQuataza.ProjectProductGroup_ProductGroup)]
        [EnumFilterDescriptor("ProductGroupByte")]
        public virtual BELRORA_ProductGroupEnum? ProductGroup
        {
            // A null byte maps to a null enum, and the setter maps null back to a null byte, so
            // "no group" is kept as null rather than as a default member.
            get { return ProductGroupByte == null ? null : (BELRORA_ProductGroupEnum?)Enum.ToObject(typeof(BELRORA_ProductGroupEnum), ProductGroupByte); }
            set { ProductGroupByte = (byte?)value; }
        }

        public virtual byte? ProductGroupByte { get; set; }

        public virtual string StatusStr
        {
            get
            {
                return Status.CrmLangTranslate();
            }
        }

        [CRMDisplayName(LangCRM.Status)]
        [EnumFilterDescriptor("StatusByte")]
        public virtual BELRORA_ProjectProductStatusEnum Status
        {
            get { return (BELRORA_ProjectProductStatusEnum)Enum.ToObject(typeof(BELRORA_ProjectProductStatusEnum), StatusByte); }
            set { StatusByte = (byte)value; }
        }

        public virtual byte StatusByte { get; set; }

        public override string EID
        {
            // An absent group adds nothing to the text. ProjectId 12 with group 3 gives "123", and
            // with no group gives "12".
            get { return ProjectId.ToString() + ProductGroupByte.ToString(); }
        }




        public virtual int RecordPosition { get; set; }

        public virtual DateTime? InsertDate { get; set; }

        public virtual bool NoAutoStamp { get; set; }

        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }
        public virtual int? InsertUserId { get; set; }

        /// <summary>
        /// The key is ProjectId and ProductGroupByte together (the mapping's composite id), so two rows are
        /// equal when both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as BELRORA_ProjectProductGroupEntity;
            // Nullable == treats two nulls as equal, so two rows of one project that both have no
            // group compare equal.
            return other != null && other.ProjectId == ProjectId && other.ProductGroupByte == ProductGroupByte;
        }

        public override int GetHashCode()
        {
            // Nullable GetHashCode is 0 when there is no value. ProjectId 6 with group 3 hashes to
            // 6 ^ 3 = 5, and with no group to 6, so rows that are equal by Equals always hash
            // alike.
            return ProjectId.GetHashCode() ^ ProductGroupByte.GetHashCode();
        }
    }
    public class NEnumProjectProductStatus : NEnumStringType<BELRORA_ProjectProductStatusEnum>
    {
    }
}
