namespace Dorlevel.Framework.Entity
{
    /// <summary>
    /// Base of the persisted entities.
    /// </summary>
    public abstract class NEntity
    {
        /// <summary>
        /// The entity's identity as text.
        /// </summary>
        public abstract string EID { get; }
    }
}
