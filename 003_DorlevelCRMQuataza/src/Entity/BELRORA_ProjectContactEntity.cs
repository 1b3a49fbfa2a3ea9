/*
 * Links one contact to one project, with a RecordPosition number, a Contact object reference and
 * stamp fields for the insert and the last change. ProjectId and ContactId form the key: EID joins
 * them with an underscore, and Equals and GetHashCode compare only those two fields.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{	
	public class BELRORA_ProjectContactEntity : NEntity, IOnlyHaveLastStamp		
	{
		#region Properties
		public virtual int ProjectId
		{
			get;
			set;
		}
		
		public virtual int ContactId
		{
			get;
			set;
		}

		/// <summary>
		/// RecordPosition is a plain int, and this class does not check it for uniqueness or order
		/// within a project.
		/// </summary>
		public virtual int RecordPosition
		{
			get;
			set;
		}

		[SkipValidation]
		public virtual ContactEntity Contact
		{
			get;
			set;
        }
		#endregion Properties

        public override string EID
        {
            get
            {
                // Both ids are joined with a separator, so ProjectId 3 and ContactId 45 give
                // "3_45".
                return ProjectId.ToString() + "_" + ContactId.ToString();
            }
        }

        #region IStampable members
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
        #endregion IStampable members

        /// <summary>
        /// The key is ProjectId and ContactId together (the mapping's composite id), so two rows are
        /// equal when both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as BELRORA_ProjectContactEntity;
            return other != null && other.ProjectId == ProjectId && other.ContactId == ContactId;
        }

        /// <summary>
        /// Int32.GetHashCode is the value itself, so ProjectId 3 and ContactId 45 hash to 3 XOR 45,
        /// which is 46. Only the two key fields are used, which matches Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ProjectId.GetHashCode() ^ ContactId.GetHashCode();
        }
    }
}
