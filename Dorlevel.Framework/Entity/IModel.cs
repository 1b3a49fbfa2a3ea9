namespace Dorlevel.Framework.Entity
{
    /// <summary>
    /// Marks a model that groups entities for a view and is not persisted itself.
    /// </summary>
    public interface IModel
    {
    }
}
