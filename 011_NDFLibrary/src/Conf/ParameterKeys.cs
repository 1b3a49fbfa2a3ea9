using NDF.Library.Proxy;
using Dorlevel.Framework.Utils;

namespace NDF.Library.Conf
{
    /// <summary>
    /// Each string is used verbatim as a config file appSettings key and as a server row key, so
    /// changing one stops that setting from being found. NDFSettings getters repeat some of these
    /// strings as literals, for example "ndf.directory" and "ndf.settings_location", and both
    /// places must stay in sync. The spelling is not uniform: the cache keys use an underscore
    /// instead of a dot, and "PRType" has no prefix. db.database_type must name an NDbType member.
    /// db.entity_assemblies and ndf.resources are ';'-separated lists. ndf.settings_location is 0
    /// for the config file and 1 for the management service.
    /// </summary>
    public class ParameterKeys
    {

        /// <summary>
        /// "ndf.settings_location" -> Uygulama ayarlarının nerede tutulacağı
        /// </summary>
        public const string NDF_SETTINGS_LOCATION = "ndf.settings_location";

        /// <summary>
        /// "ndf.managementservice_url" -> Ayarlarımız tipi server ise management service ayaarlarını buradan okuyacak
        /// </summary>
        public const string NDF_MANAGEMENTSERVICE_URL = "ndf.managementservice_url";

        /// <summary>
        /// "ndf.directory" -> Ndf kütüphanelerinin bulunduğu dizin
        /// </summary>
        public const string NDF_DIRECTORY = "ndf.directory";

        /// <summary>
        /// "ndf.provider" -> NDF Uygulama giriş ekranı Gui tipi ve metotlarının bulunduğu Dll'in ismi.
        /// </summary>
        public const string NDF_PROVIDER = "ndf.provider";

        /// <summary>
        /// "ndf.use_root" -> NDF'e özel root ataması yapılıp/yapılmayacağını belirler.
        /// </summary>
        public const string NDF_USE_ROOT = "ndf.use_root";

        /// <summary>
        /// "ndf.root_directory" -> Root Atanmış ise rootun diskdeki yolu
        /// </summary>
        public const string NDF_ROOT_DIRECTORY = "ndf.root_directory";

        /// <summary>
        /// "ndf.resources" -> Projenin kaynaklarının bulunduğu DLL'ler. 
        /// Bu parametre, proje dillerinden  bağımsız olarak ayrı kaynaklar kullanılsın istendiğinde kullanılabilir. 
        /// </summary>
        public const string NDF_RESOURCES = "ndf.resources";

        /// <summary>
        /// ndf.temp_dir-> NDF ile ilgili Temp Dosyaların tutulduğu dizin. 
        /// </summary>
        public const string NDF_TEMP_DIR = "ndf.temp_dir";

        /// <summary>
        /// "ndf.lib_dir" -> NDF Temel Kütüphanelerinin bulunduğu dizin.
        /// </summary>
        public const string NDF_LIB_DIR = "ndf.lib_dir";

        /// <summary>
        /// "ndf.application_provider" -> NDF Library eklentilerinin bulunduğu dizin.
        /// </summary>
        public const string NDF_APPLIATION_PROVIDER = "ndf.application_provider";

        /// <summary>
        /// "ndf_cachecleanup_threshold" -> Cache Sistemi için Temizlik Parametresi
        /// </summary>
        public const string NDF_CACHE_CLEAN_THREASHOLD = "ndf_cachecleanup_threshold";

        /// <summary>
        /// "ndf_cache_location" -> Cache sistemi yerel mi? NDF Cache Service mi? olduğunu belirler.
        /// </summary>
        public const string NDF_CACHE_LOCATION = "ndf_cache_location";


        /// <summary>
        /// "db.database_type" -> DB in Tipi
        /// </summary>
        public const string DATABASE_TYPE = "db.database_type";

        /// <summary>
        /// "db.connection_runtime" -> Çalışma Zamanında Uygulamanın Bağlanacağı DB Bağlantı Cümlesi
        /// </summary>
        public const string DATABASE_RUNTIME_CONNECTION = "db.connection_runtime";

        /// <summary>
        /// "db.connection_designtime" -> Designer için DB Connection.
        /// </summary>
        public const string DATABASE_DESIGNTIME_CONNECTION = "db.connection_designtime";

        /// <summary>
        /// "db.turkish_conversion" -> Türkçe Karakter Dönüşümü Uygulanıyorsa true, uygulanmıyorsa false.
        /// </summary>
        public const string DATABASE_TURKISH_CONVERSION = "db.turkish_conversion";

        /// <summary>
        /// "db.ndf_schema" -> Uygulamanın tablolarının bulunduğu Schema
        /// </summary>
        public const string DATABASE_NDF_SCHEMA = "db.ndf_schema";
        /// <summary>
        /// "db.entity_assemblies" -> DB'deki Tablolara karşılık gelen Entity Mapping Assembly listesi, ';' ile ayrılır.
        /// </summary>
        public const string DATABASE_ENTITY_ASSEMBLIES = "db.entity_assemblies";

        /// <summary>
        /// "PRType" -> Proje tipi
        /// </summary>
        public const string PROJECT_TYPE = "PRType";


        /// <summary>
        /// "app.authorization_enabled" -> Yetki sistemi authorization2 aktif mi?
        /// </summary>
        public const string NDF_AUTHORIZATION_ENABLED = "app.authorization_enabled";

    }
}
