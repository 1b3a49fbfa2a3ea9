namespace Dorlevel.Framework.Entity
{
    /// <summary>
    /// Base of a stored document (a file's name, type and content).
    /// </summary>
    public abstract class NDocumentEntity : NEntity
    {
    }
}
