using System;
using System.Globalization;
using System.Resources;

namespace Dorlevel.Framework.Resource
{
    /// <summary>
    /// Ties a language enum to the resx that holds the texts of its members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class NLanguageResource : Attribute
    {
        public NLanguageResource(string resxBaseName, Type designerType)
        {
            ResxBaseName = resxBaseName;
            DesignerType = designerType;
        }

        public string ResxBaseName { get; private set; }

        public Type DesignerType { get; private set; }

        /// <summary>
        /// The text of the member in the current UI culture, or the member's name where it has none;
        /// no value (a null enum) is "".
        /// </summary>
        public static string Translate(Enum value)
        {
            if (value == null)
                return string.Empty;
            var name = value.ToString();
            var attribute = (NLanguageResource)GetCustomAttribute(value.GetType(), typeof(NLanguageResource));
            if (attribute == null)
                return name;
            var manager = new ResourceManager(attribute.ResxBaseName, attribute.DesignerType.Assembly);
            return manager.GetString(name, CultureInfo.CurrentUICulture) ?? name;
        }
    }
}
