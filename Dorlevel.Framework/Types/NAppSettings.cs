using System;
using System.Configuration;
using System.Globalization;

namespace Dorlevel.Framework.Types
{
    public static class NAppSettings
    {
        /// <summary>
        /// The appSettings value of the key converted to T, or T's default where the key is missing.
        /// </summary>
        public static T ReadSetting<T>(string key)
        {
            return ReadSetting(key, default(T));
        }

        /// <summary>
        /// The appSettings value of the key converted to T, or defaultValue where the key is missing.
        /// </summary>
        public static T ReadSetting<T>(string key, T defaultValue)
        {
            var value = ConfigurationManager.AppSettings[key];
            if (value == null)
                return defaultValue;
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
