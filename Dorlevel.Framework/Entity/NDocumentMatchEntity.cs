namespace Dorlevel.Framework.Entity
{
    /// <summary>
    /// Base of a row that ties a document to the object it belongs to.
    /// </summary>
    public abstract class NDocumentMatchEntity : NEntity
    {
        public override string EID
        {
            get { return Id.ToString(); }
        }

        public virtual int Id { get; set; }

        public virtual int DocumentId { get; set; }

        public virtual NDocumentEntity Document { get; set; }
    }
}
