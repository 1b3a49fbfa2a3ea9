/*
 * Walks an object's public readable properties by reflection and checks their Required and
 * StringLength attributes. Each failure is written into the notifications of one dto. The walk
 * then recurses into the entities and dtos the object refers to. A visited set, passed down the
 * recursion, checks each object once and keeps cyclic references from looping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Dto
{
    public static class DtoValidator
    {
        /// <summary>
        /// Adds an error to the dto for each property of the object that breaks its NRequired or
        /// NStringLength attribute (or the DataAnnotations ones they derive from), and goes on into the entities
        /// that the object refers to, except through properties marked SkipValidation.
        /// </summary>
        public static void Validate(object target, ModelDto dto)
        {
            Validate(target, dto, new HashSet<object>());
        }

        private static void Validate(object target, ModelDto dto, HashSet<object> visited)
        {
            // Add returns false for an object already seen. So where A refers to B and B refers
            // back to A, the walk stops at the second visit to A.
            if (target == null || !visited.Add(target))
                return;
            foreach (var property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers need arguments and write-only properties cannot be read, so GetValue
                // below would fail on them.
                if (property.GetIndexParameters().Length > 0 || !property.CanRead)
                    continue;
                var attributes = property.GetCustomAttributes(true);
                if (attributes.OfType<SkipValidationAttribute>().Any())
                    continue;
                // Properties declared on ModelDto itself, such as Notifications and IsValid, are
                // skipped so they are not checked as data.
                if (property.DeclaringType == typeof(ModelDto))
                    continue;
                var value = property.GetValue(target, null);
                var required = attributes.OfType<RequiredAttribute>().FirstOrDefault();
                // HasValue accepts a string only when it has non-space text, so "  " fails
                // Required. Any other value fails only when it is null, so 0 or false passes.
                if (required != null && !HasValue(value))
                    dto.AddError(string.Format(LangTranslator.CrmLangTranslate(LangCRM._0_Required), DisplayName(property)));
                var length = attributes.OfType<StringLengthAttribute>().FirstOrDefault();
                if (length != null && !length.IsValid(value))
                    dto.AddError(length.FormatErrorMessage(DisplayName(property)));
                // Only values that are themselves NEntity or ModelDto are followed, so the items
                // of a List of entities are not walked into.
                if (value is NEntity || value is ModelDto)
                    Validate(value, dto, visited);
            }
        }

        private static bool HasValue(object value)
        {
            var text = value as string;
            return text != null ? text.Trim().Length > 0 : value != null;
        }

        private static string DisplayName(PropertyInfo property)
        {
            var display = property.GetCustomAttribute<CRMDisplayNameAttribute>(true);
            // Without a CRMDisplayName attribute, the messages use the raw property name.
            return display == null ? property.Name : NLanguageResource.Translate(display.Key);
        }
    }
}
