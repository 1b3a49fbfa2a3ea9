using System;
using System.Linq;
using System.Reflection;
using Dorlevel.CRM.Dto;

namespace Dorlevel.CRM.Business
{
    /// <summary>
    /// Copies the properties that an entity and a dto share by name.
    /// </summary>
    public static class GeneralMapper
    {
        /// <summary>
        /// Writes the entity's values onto the dto and returns the dto.
        /// </summary>
        public static object GetDto(object entity, object dto)
        {
            return Copy(entity, dto);
        }

        /// <summary>
        /// Writes the dto's values onto the entity and returns the entity.
        /// </summary>
        public static object GetEntity(object dto, object entity)
        {
            return Copy(dto, entity);
        }

        /// <summary>
        /// Each readable property of source goes to the writable one of target with its name: as it
        /// is where the types fit, else (a referenced entity against its dto) copied into a new
        /// object of the target's type. The members of ModelDto itself are left out.
        /// </summary>
        private static object Copy(object source, object target)
        {
            if (source == null || target == null)
                return target;
            foreach (var from in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!from.CanRead || from.GetIndexParameters().Length > 0 || from.DeclaringType == typeof(ModelDto))
                    continue;
                var to = target.GetType().GetProperty(from.Name, BindingFlags.Public | BindingFlags.Instance);
                if (to == null || !to.CanWrite || to.GetIndexParameters().Length > 0 || to.DeclaringType == typeof(ModelDto))
                    continue;
                var value = from.GetValue(source, null);
                if (value == null || to.PropertyType.IsInstanceOfType(value))
                {
                    if (value != null || !to.PropertyType.IsValueType || Nullable.GetUnderlyingType(to.PropertyType) != null)
                        to.SetValue(target, value, null);
                }
                else if (IsObject(from.PropertyType) && IsObject(to.PropertyType) && to.PropertyType.GetConstructor(Type.EmptyTypes) != null)
                {
                    to.SetValue(target, Copy(value, Activator.CreateInstance(to.PropertyType)), null);
                }
            }
            return target;
        }

        private static bool IsObject(Type type)
        {
            return type.IsClass && type != typeof(string) && !typeof(System.Collections.IEnumerable).IsAssignableFrom(type);
        }
    }
}
