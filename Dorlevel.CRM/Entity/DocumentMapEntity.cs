using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// Attaches a document to the record ObjectId of the kind ObjectTypeByte (an ObjectTypeEnum).
    /// </summary>
    public class DocumentMapEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int DocumentId { get; set; }
        public virtual byte ObjectTypeByte { get; set; }
        public virtual int ObjectId { get; set; }
        public virtual int? DocumentGroupId { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
