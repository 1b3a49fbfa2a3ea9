using System;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A stored document: the file kept at FilePath on the server under the name it was uploaded
    /// with (FileName). DocumentMapEntity ties it to the records it belongs to.
    /// </summary>
    public class DocumentEntity : NDocumentEntity
    {
        public virtual int DocumentId { get; set; }
        public virtual string FileName { get; set; }
        public virtual string FilePath { get; set; }
        public virtual string Description { get; set; }
        public virtual DateTime? InsertDate { get; set; }

        public override string EID { get { return DocumentId.ToString(); } }
    }
}
