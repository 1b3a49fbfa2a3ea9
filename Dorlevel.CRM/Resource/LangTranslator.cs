using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Entity.Enum;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Resource
{
    public static class LangTranslator
    {
        /// <summary>
        /// The text of a resource key, or of the key that an enum member's CRMDisplayName names; an unset value is "".
        /// </summary>
        public static string CrmLangTranslate(this Enum value)
        {
            if (value == null)
                return string.Empty;
            if (value is LangCRM || value is LangCRMCustomization || value is LangCRMQuataza)
                return NLanguageResource.Translate(value);
            var field = value.GetType().GetField(value.ToString());
            var display = field == null ? null : field.GetCustomAttribute<CRMDisplayNameAttribute>();
            return display == null ? value.ToString() : NLanguageResource.Translate(display.Key);
        }

        /// <summary>
        /// The text of the key; a plain static form, so that a "using static" of this class can call it.
        /// </summary>
        public static string CrmLangTranslate(LangCRM key)
        {
            return CrmLangTranslate((Enum)key);
        }

        public static string CrmLangTranslate(LangCRMCustomization key)
        {
            return CrmLangTranslate((Enum)key);
        }

        /// <summary>
        /// The text of a LangCRM key given by its number.
        /// </summary>
        public static string CrmLangTranslate(int key)
        {
            return CrmLangTranslate((LangCRM)key);
        }

        /// <summary>
        /// The text in the given language (Turkish: tr-TR, English: en-US); without one, in the current UI culture.
        /// </summary>
        public static string CrmLangTranslate(this Enum value, LanguageTypeEnum? language)
        {
            if (!language.HasValue)
                return CrmLangTranslate(value);
            var thread = Thread.CurrentThread;
            var previous = thread.CurrentUICulture;
            thread.CurrentUICulture = CultureInfo.GetCultureInfo(language.Value == LanguageTypeEnum.English ? "en-US" : "tr-TR");
            try
            {
                return CrmLangTranslate(value);
            }
            finally
            {
                thread.CurrentUICulture = previous;
            }
        }

        public static string Translate(this Enum value)
        {
            return CrmLangTranslate(value);
        }
    }
}
