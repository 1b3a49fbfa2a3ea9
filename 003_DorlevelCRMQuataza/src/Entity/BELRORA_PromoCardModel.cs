/*
 * Declares three promo card types. The first is a document match row keyed by object id and
 * document id. The second is a composite that pairs a promo card with one document row, and the
 * third is a status lookup with an int id and a description. The composite's constructor creates
 * both of its parts, so a fresh composite has no null members.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using System.ComponentModel.DataAnnotations;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;


namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_PromoCardDocumentsEntity : NDocumentMatchEntity
    {
        public override int Id
        {
            get;
            set;
        }

        public override int DocumentId
        {
            get;
            set;
        }

        public override NDocumentEntity Document
        {
            get;
            set;
        }

        /// <summary>
        /// A row is one document of one object: Id (the object) and DocumentId together are the
        /// key, so two rows are equal when both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as BELRORA_PromoCardDocumentsEntity;
            return other != null && other.Id == Id && other.DocumentId == DocumentId;
        }

        /// <summary>
        /// The hash XORs the two key ints, the same fields Equals compares, so equal rows give
        /// equal hashes, and Id 4 with DocumentId 4 gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ DocumentId.GetHashCode();
        }
    }

    public class BELRORA_PromoCardCompositeEntity : IModel
	{
		public BELRORA_PromoCardCompositeEntity ()
		{
			// Both members start as new empty instances, but either one can still be replaced or
			// set to null through its setter.
			PromoCard = new BELRORA_PromoCardEntity();
			PromoCardDocuments = new BELRORA_PromoCardDocumentsEntity();
		}

		public virtual BELRORA_PromoCardEntity PromoCard 
         {
            get;
            set;
         }

		public virtual BELRORA_PromoCardDocumentsEntity PromoCardDocuments 
         {
            get;
            set;
         }
	}

	public class BELRORA_PromoCardStatusEntity : NEntity
	{
		public BELRORA_PromoCardStatusEntity ()
		{
		}

        public override string EID
        {
            // StatusId is a non-nullable int, so a new status row gives "0".
            get { return (StatusId.ToString()); }
        }

        public virtual int StatusId
        {
            get;
            set;
        }

        public virtual string StatusDesc
        {
            get;
            set;
        }
    }
}
