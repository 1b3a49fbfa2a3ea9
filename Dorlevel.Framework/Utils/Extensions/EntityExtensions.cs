namespace Dorlevel.Framework.Utils.Extensions
{
    public static class EntityExtensions
    {
        /// <summary>
        /// The entity's Name property as text; "" for no entity or an entity without a name.
        /// </summary>
        public static string GetName(this object entity)
        {
            var property = entity == null ? null : entity.GetType().GetProperty("Name");
            var name = property == null ? null : property.GetValue(entity, null);
            return name == null ? string.Empty : name.ToString();
        }
    }
}
