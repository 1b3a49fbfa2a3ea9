/*
 * Checks that NDFSettings.Current takes its values from the test domain's own config file and, in
 * a second AppDomain set up with service.config, from a management service. The second test serves
 * a temporary key=value settings file through ManagementService on a free loopback port and writes
 * that service's address to the registry. It then runs ReadSettings inside the new domain and
 * reads back the one string that ReadSettings leaves there with SetData.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Dorlevel.Framework.Persister.Cfg;
using Microsoft.Win32;
using NDF.Library.Conf;
using NDFManagementService;
using Xunit;

namespace NDF.Tests
{
    public class NDFSettingsTests
    {
        [Fact]
        public void SettingsComeFromTheConfigFile()
        {
            var settings = NDFSettings.Current;
            Assert.Equal("/opt/ndf", settings.NDFDirectory);
            Assert.Equal((int)NDbType.PostgreSQL, settings.DbType);
            Assert.Equal(new[] { "A.dll", "B.dll" }, settings.EntityAssemblies);
            Assert.Equal(1440, settings.CacheCleanupThreshold);
        }

        /// <summary>
        /// Runs in a domain whose config file sets ndf.settings_location=1, so NDFSettings reads the
        /// management service found through the registry.
        /// </summary>
        [Fact]
        public void SettingsComeFromTheManagementServiceWithSettingsLocation1()
        {
            var settingsFile = Path.GetTempFileName();
            File.WriteAllText(settingsFile, "ndf.directory=/srv/ndf\ndb.database_type=MSSQL\ndb.entity_assemblies=C.dll;D.dll\nndf_cachecleanup_threshold=60\napp.authorization_enabled=True\n");
            // Binding to port 0 lets the system choose a free port; the listener is stopped at
            // once so that ManagementService.Open can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (ManagementService.Open(settingsFile, port))
            {
                using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Dorlevel\NDF\ManagementService"))
                    key.SetValue("ServiceAddr", string.Format("http://127.0.0.1:{0}/NDFManagementService", port));
                var setup = new AppDomainSetup
                {
                    ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                    ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "service.config")
                };
                // Static state is per AppDomain, so NDFSettings.Current is built afresh here from
                // service.config rather than reused from this domain.
                var domain = AppDomain.CreateDomain("service settings", null, setup);
                try
                {
                    domain.DoCallBack(ReadSettings);
                    // MSSQL in the settings file comes back as DbType 0, and ReadSettings joins
                    // the two assemblies with commas.
                    Assert.Equal("/srv/ndf|0|C.dll,D.dll|60|True", domain.GetData("settings"));
                }
                finally
                {
                    AppDomain.Unload(domain);
                    File.Delete(settingsFile);
                }
            }
        }

        /// <summary>
        /// Static, so DoCallBack can run it in the other domain without an instance. The values are
        /// packed into one pipe-separated string and handed back through the domain's data slot.
        /// </summary>
        private static void ReadSettings()
        {
            var settings = NDFSettings.Current;
            AppDomain.CurrentDomain.SetData("settings", string.Join("|", settings.NDFDirectory, settings.DbType,
                string.Join(",", settings.EntityAssemblies), settings.CacheCleanupThreshold, settings.AuthorizationEnabled));
        }
    }
}
