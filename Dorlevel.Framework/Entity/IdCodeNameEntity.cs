namespace Dorlevel.Framework.Entity
{
    /// <summary>
    /// Base of the entities keyed by an integer Code that carry a name and a description.
    /// </summary>
    public abstract class IdCodeNameEntity : NEntity
    {
        public override string EID
        {
            get { return Code.ToString(); }
        }

        public virtual int Code { get; set; }

        public virtual string Name { get; set; }

        public virtual string Description { get; set; }
    }
}
