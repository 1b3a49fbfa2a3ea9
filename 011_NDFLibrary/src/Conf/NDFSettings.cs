/*
 * Holds the application's runtime settings as a key/value dictionary behind a lazily created
 * shared instance. Reload reads the settings location flag, and when it is 1 it first pulls a
 * key=value text block from the management service into _serverSettings. DoLoadSettings then reads
 * each key through GetSetting, which picks either the local app settings or that server
 * dictionary, converts and normalises the values, and stores them in a fresh dictionary. That
 * dictionary replaces the live one only when loading finishes. The typed properties read the live
 * dictionary through Get<T>, and every property setter throws, so values change only through
 * Reload, SetValue or Set.
 */
using Dorlevel.Framework.Persister.Cfg;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Utils;
using Dorlevel.Framework.Utils.Extensions;
using NHibernate;
using NHibernate.Cfg;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using NDF.Service.Shared.Contracts;
using NDF.Library.Proxy;

namespace NDF.Library.Conf
{
    public class NDFSettings : INDFSettings
    {

        /// <summary>
        /// The live dictionary read by Get and ContainsKey. Reload swaps in a whole new instance
        /// rather than editing this one, so readers see either the old set or the new full set.
        /// </summary>
        private Dictionary<string, object> _settings;
        /// <summary>
        /// A staging dictionary that exists only while Reload runs; Set writes here whenever it is
        /// non-null.
        /// </summary>
        private Dictionary<string, object> _loading;

       
        private static NDFSettings _current;
        /// <summary>
        /// Parsed server pairs; a value is null when nothing follows the '=' on its line.
        /// </summary>
        private Dictionary<string, string> _serverSettings;
        /// <summary>
        /// Read again on every Reload. 0 means local app settings, and any other value makes
        /// GetSetting read _serverSettings instead.
        /// </summary>
        private int _configLocation;
        

        /// <summary>
        /// NDF Uygulamasının genel ayarlarının okunduğu paramaters sınıfının varsayılan nesnesi.
        /// </summary>
        public static NDFSettings Current
        {
            get
            {
                // Double-checked creation under the shared mutex. The constructor runs Reload,
                // which locks the same mutex again; the lock is re-entrant on the same thread, so
                // this does not deadlock.
                if (_current.NotAssigned())
                {
                    lock (mutex)
                    {
                        if (_current.NotAssigned())
                        {
                            _current = new NDFSettings();
                        }
                    }
                }

                return _current;
            }
        }

        #region NDF Parameters

        /// <summary>
        /// NDF kurulum dizini
        /// </summary>
        public string NDFDirectory
        {
            get
            {
                return Get<string>("ndf.directory");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        /// <summary>
        /// NDF root dizini
        /// </summary>
        public string NDFRoot
        {
            get
            {
                return Get<string>("ndf.root_directory");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        /// <summary>
        /// NDF kaynakları
        /// numerator:satir:var(variable_table) gibi
        /// </summary>
        public string[] NDFResources
        {
            get
            {
                // When resources are not configured the key is absent and Get returns null.
                // Convert.ChangeType passes null through for a reference type, so this property
                // returns null rather than an empty array.
                List<string> resourcesList = Get<List<string>>("ndf.resources");
                if (!resourcesList.Assigned())
                {
                    return null;
                }

                return resourcesList.ToArray();
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        /// <summary>
        /// NDF temp dizini
        /// </summary>
        public string TempDir
        {
            get
            {
                return Get<string>("ndf.temp_dir");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        /// <summary>
        /// NDF kütüphane dizini
        /// </summary>
        public string LibDir
        {
            get
            {
                return Get<string>("ndf.lib_dir");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }
        /// <summary>
        /// NDF ApplicationProvider
        /// </summary>
        public string ApplicationProvider
        {
            get
            {
                return Get<string>("ndf.application_provider");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        #endregion NDF Parameters


        #region Database Parameters

        /// <summary>
        /// NDF uygulamasının database bağlantı cümlesi
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return Get<string>("db.connection_runtime");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        /// <summary>
        /// NDF Database Tipi
        /// </summary>
        public int DbType
        {
            get
            {
                // Stored as the int value of the parsed NDbType, not as the configured text.
                return Get<int>("db.database_type");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        /// <summary>
        /// Türkçe DB olup olmadığının bilgisini taşır
        /// </summary>
        public bool TurkishConversion
        {
            get
            {
                return Get<bool>("db.turkish_conversion");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        /// <summary>
        /// NDF tablolarının bulunduğu Schema'yı belirler.
        /// </summary>
        public string NDFSchema
        {
            get
            {
                return Get<string>("db.ndf_schema");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }


        /// <summary>
        /// NDF Entity Assemblies
        /// </summary>
        public string[] EntityAssemblies
        {
            get
            {
                // After a completed load this key always holds a list, possibly empty, so the null
                // branch is reached only if SetValue has stored null under the key.
                List<string> assmList = Get<List<string>>("db.entity_assemblies");
                if(!assmList.Assigned())
                {
                    return null;
                }
                else
                {
                    return assmList.ToArray();
                }
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }
        #endregion Database Parameters

        #region Cache Parameters
        /// <summary>
        /// Cache Temizlik Parametresi
        /// </summary>
        public int CacheCleanupThreshold
        {
            get
            {
                return Get<int>("ndf_cachecleanup_threshold");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        /// <summary>
        /// Cache tipi. Server ya da Local
        /// </summary>
        public int CacheLocation
        {
            get
            {
                return Get<int>("ndf_cache_location");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        #endregion Cache Parameters

        #region New Parameters P-17.09.2023


        /// <summary>
        /// PRType
        /// </summary>
        public string PRType
        {
            get
            {
                return Get<string>("PRType");
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }


        #endregion New Parameters


        /// <summary>
        /// Yetki Sistemi Authorization2 etkin mi?
        /// </summary>
        public bool AuthorizationEnabled
        {
            get
            {
                return Get<bool>(ParameterKeys.NDF_AUTHORIZATION_ENABLED);
            }
            set
            {
                throw new InvalidOperationException("This property can not be setted directly");
            }
        }

        /// <summary>
        /// TryGetValue leaves val null for an unknown key, so a missing key and a key stored with
        /// null both return null.
        /// </summary>
        public virtual object Get(string key)
        {
            object val = null;
            _settings.TryGetValue(key, out val);

            return val;
        }

        /// <summary>
        /// Writes straight into the live dictionary; the next Reload builds a new dictionary and
        /// drops this value.
        /// </summary>
        public void SetValue(string key, object value)
        {
            _settings[key] = value;
        }

        /// <summary>
        /// ChangeType converts IConvertible values, such as the numeric string "5" to int. A
        /// non-IConvertible value like List&lt;string&gt; is returned only when it is already of
        /// type T. Null becomes null for reference types but throws InvalidCastException for value
        /// types, so the int and bool getters throw on a missing key.
        /// </summary>
        public virtual T Get<T>(string key)
        {
            return (T)Convert.ChangeType(Get(key), typeof(T));
        }


        public bool ContainsKey(string key)
        {
            return _settings.ContainsKey(key);
        }

        protected NDFSettings()
        {
            Reload();
        }

        public void Reload()
        {
            // Uses the same mutex as Current, so a reload and the first creation never overlap;
            // readers of _settings do not take this lock.
            lock (mutex)
            {
                _loading = new Dictionary<string, object>();
                try
                {
                    _configLocation = NAppSettings.ReadSetting<int>("ndf.settings_location", 0);
                    if (_configLocation == 1)
                    {
                        // Must run before DoLoadSettings, because GetSetting reads _serverSettings
                        // for every key whenever the location is not 0.
                        DoLoadServerSettings();
                    }

                    DoLoadSettings();
                    // The swap happens only after every key has loaded. If anything throws,
                    // _settings keeps the previous set and the exception propagates; on first
                    // construction, Current then gets no instance.
                    _settings = _loading;
                }
                finally
                {
                    // Clearing the staging dictionary in finally makes later Set calls write to
                    // the live dictionary again, even after a failed load.
                    _loading = null;
                }
            }
        }

        /// <summary>
        /// Ayar değişkenini geri döndürür.
        /// </summary>
        /// <param name="key">ayar anahtarı</param>
        protected T GetSetting<T>(string key, T defaultValue = default(T))
        {
            // Example: with location 1 and a server line "db.ndf_schema=dbo",
            // GetSetting<string>("db.ndf_schema") returns "dbo". A key missing from the server
            // text, or one with nothing after '=', returns defaultValue.
            if (_configLocation == 0)
            {
                return NAppSettings.ReadSetting<T>(key, defaultValue);
            }
            else
            {
                string val = null;
                _serverSettings.TryGetValue(key, out val);

                if (val.NotAssigned())
                {
                    return defaultValue;
                }
                else
                {
                    // Server values are text, so GetSetting<bool> needs text like "true" and
                    // GetSetting<int> needs text like "1440". Anything else throws
                    // FormatException, which aborts Reload.
                    return (T)Convert.ChangeType(val, typeof(T));
                }
            }
        }

        protected void Set(string key, object value)
        {
            (_loading ?? _settings)[key] = value;
        }

        /// <summary>
        /// Tüm ayarları geri döndürür
        /// </summary>
        public string GetAllSettings()
        {
            StringBuilder sb = new StringBuilder();
            // Lists only the keys present in the local app settings, even when the values came
            // from the server. The runtime connection key shows the loaded ConnectionString
            // instead of the local text, and each line uses the key=value shape that
            // DoLoadServerSettings parses.
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
            {
                if (key == ParameterKeys.DATABASE_RUNTIME_CONNECTION)
                {
                    sb.AppendLine(string.Format("{0}={1}", key, ConnectionString));
                }
                else
                {
                    sb.AppendLine(string.Format("{0}={1}", key, ConfigurationManager.AppSettings[key]));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Ayarları okumak için çağrılan metot
        /// </summary>
        protected virtual void DoLoadSettings()
        {

            #region NDF Parameters
            Set(ParameterKeys.NDF_DIRECTORY, GetSetting<string>(ParameterKeys.NDF_DIRECTORY));
            Set(ParameterKeys.NDF_ROOT_DIRECTORY, GetSetting<string>(ParameterKeys.NDF_ROOT_DIRECTORY));
            Set(ParameterKeys.NDF_TEMP_DIR, GetSetting<string>(ParameterKeys.NDF_TEMP_DIR));
            Set(ParameterKeys.NDF_LIB_DIR, GetSetting<string>(ParameterKeys.NDF_LIB_DIR));
            Set(ParameterKeys.NDF_APPLIATION_PROVIDER, GetSetting<string>(ParameterKeys.NDF_APPLIATION_PROVIDER));
            #endregion NDF Parameters

            #region Database Parameters
            Set(ParameterKeys.DATABASE_RUNTIME_CONNECTION, GetSetting<string>(ParameterKeys.DATABASE_RUNTIME_CONNECTION));
            Set(ParameterKeys.DATABASE_DESIGNTIME_CONNECTION, GetSetting<string>(ParameterKeys.DATABASE_DESIGNTIME_CONNECTION));
            // The configured text must name an NDbType member or its number; a missing or unknown
            // value makes Enum.Parse throw, and Reload fails.
            Set(ParameterKeys.DATABASE_TYPE, (int)(NDbType)Enum.Parse(typeof(NDbType), GetSetting<string>(ParameterKeys.DATABASE_TYPE)));
            Set(ParameterKeys.DATABASE_TURKISH_CONVERSION, GetSetting<bool>(ParameterKeys.DATABASE_TURKISH_CONVERSION, false));
            Set(ParameterKeys.DATABASE_NDF_SCHEMA, GetSetting<string>(ParameterKeys.DATABASE_NDF_SCHEMA));
            #endregion Database Parameters

            #region Cache Parameters
            Set(ParameterKeys.NDF_CACHE_CLEAN_THREASHOLD, GetSetting<int>(ParameterKeys.NDF_CACHE_CLEAN_THREASHOLD, 1440)); // 24 saat
            Set(ParameterKeys.NDF_CACHE_LOCATION, GetSetting<int>(ParameterKeys.NDF_CACHE_LOCATION, 0));
            #endregion Cache Paramaters

            #region Diger Ayarlar
            Set(ParameterKeys.PROJECT_TYPE, GetSetting<string>(ParameterKeys.PROJECT_TYPE));
            Set(ParameterKeys.NDF_AUTHORIZATION_ENABLED, GetSetting<bool>(ParameterKeys.NDF_AUTHORIZATION_ENABLED, false));
            #endregion Diger Ayarlar

            // Example: "A.dll; ;B.dll " splits into "A.dll", " ", "B.dll ". Blanks are skipped and
            // the rest trimmed, which leaves ["A.dll", "B.dll"].
            string entityAssmStr = GetSetting<string>(ParameterKeys.DATABASE_ENTITY_ASSEMBLIES, string.Empty);
            string[] entityAssmList = entityAssmStr.Split(';');
            List<string> resultAssmList = new List<string>();
            for (int i = 0; i < entityAssmList.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(entityAssmList[i])) continue;

                resultAssmList.Add(entityAssmList[i].Trim());
            }
            Set(ParameterKeys.DATABASE_ENTITY_ASSEMBLIES, resultAssmList);


            // Unlike the entity assemblies, these entries are not trimmed, and the key is left out
            // entirely when unset. For example, "a;;b" gives ["a", "b"], while " a" keeps its
            // leading space.
            string tempResources = GetSetting<string>(ParameterKeys.NDF_RESOURCES);
            if (tempResources.Assigned())
            {
                List<string> resourcesList = tempResources.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
                Set(ParameterKeys.NDF_RESOURCES, resourcesList);
            }
        }

        protected virtual void DoLoadServerSettings()
        {
            try
            {
                // Each load creates a new proxy and fetches the whole settings text in one call;
                // any failure propagates and aborts Reload.
                IManagementService msClient = ManagementServiceProxy.CreateProxy();

                string serverSettings = msClient.GetSettings();

                // Replaced before parsing, so keys from an earlier server load do not carry over.
                _serverSettings = new Dictionary<string, string>();

                using (StringReader sr = new StringReader(serverSettings))
                {
                    string oneRow = "";
                    while ((oneRow = sr.ReadLine()).Assigned())
                    {
                        // Splits at the first '=', so values may themselves contain '='. Lines
                        // with no '=' (index -1) or a leading '=' (index 0) are skipped.
                        int index = oneRow.IndexOf("=");
                        if (index > 0)
                        {
                            // Example: "a=b=c" stores a -> "b=c", and "a=" stores a -> null. A
                            // repeated key makes Dictionary.Add throw ArgumentException, which
                            // aborts Reload.
                            _serverSettings.Add(oneRow.Substring(0, index), index + 1 >= oneRow.Length ? null : oneRow.Substring(index + 1));
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The lock object shared by the lazy creation of Current and by Reload.
        /// </summary>
        private static object mutex = new Object();
    }
}
