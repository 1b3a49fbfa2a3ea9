using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Document match for complaints; it only re-declares the base members.
    /// </summary>
    public class BELRORA_ComplaintDocumentEntity : NDocumentMatchEntity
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
            var other = obj as BELRORA_ComplaintDocumentEntity;
            return other != null && other.Id == Id && other.DocumentId == DocumentId;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ DocumentId.GetHashCode();
        }
    }
}
