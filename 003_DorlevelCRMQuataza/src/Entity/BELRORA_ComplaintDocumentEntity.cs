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
    }
}
