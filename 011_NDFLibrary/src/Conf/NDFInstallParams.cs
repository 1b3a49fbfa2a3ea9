/*
 * Exposes installation facts from the local machine registry as static, read-only properties
 * filled once by the static constructor. LoadParameters opens the product key, takes the program
 * directory from it and then probes four subkeys. A subkey that opens sets its Installed flag, and
 * the two service subkeys also supply a ServiceAddr.
 */
using Dorlevel.Framework.Utils;
using Dorlevel.Framework.Utils.Extensions;


namespace NDF.Library.Conf
{
    /// <summary>
    /// Install values are read from HKLM\SOFTWARE\Dorlevel\NDF once, when the type is first touched,
    /// and are never refreshed. A registry change is only seen in a new process or AppDomain.
    /// </summary>
    public sealed class NDFInstallParams
    {
        public static string InstallDir { get; private set; }
        public static string ManagementServiceAddr { get; private set; }
        public static string AjmServiceAddr { get; private set; }
        public static bool ShellInstalled { get; private set; }
        public static bool AjmServiceInstalled { get; private set; }
        public static bool ManagementServiceInstalled { get; private set; }
        public static bool ShellAdministratorInstalled { get; private set; }

        /// <summary>
        /// Runs once per AppDomain before the first member access. An exception thrown here is not
        /// retried, so every later property read throws TypeInitializationException.
        /// </summary>
        static NDFInstallParams()
        {
            LoadParameters();
        }

        private static void LoadParameters()
        {
            // OpenSubKey returns null when the key is absent, and in that case every string stays
            // null and every flag stays false.
            Microsoft.Win32.RegistryKey ndfkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Dorlevel\NDF");
            if(ndfkey.Assigned())
            {
                // A missing ProgramDir value yields an empty string, not null.
                InstallDir = ndfkey.GetValue("ProgramDir", "").ToString();

                Microsoft.Win32.RegistryKey shellkey = ndfkey.OpenSubKey("Shell");
                if(shellkey.Assigned())
                {
                    ShellInstalled = true;
                }

                Microsoft.Win32.RegistryKey msKey = ndfkey.OpenSubKey("ManagementService");
                if (msKey.Assigned())
                {
                    ManagementServiceInstalled = true;
                    // The address is read only when the subkey exists. It is therefore null when
                    // the service is absent, but "" when the subkey exists without a ServiceAddr
                    // value.
                    ManagementServiceAddr = msKey.GetValue("ServiceAddr", "").ToString();
                }

                Microsoft.Win32.RegistryKey ajmKey = ndfkey.OpenSubKey("AjmService");
                if (ajmKey.Assigned())
                {
                    AjmServiceInstalled = true;
                    AjmServiceAddr = ajmKey.GetValue("ServiceAddr", "").ToString();
                }

                Microsoft.Win32.RegistryKey insShellAd = ndfkey.OpenSubKey("ShellAdministrator");
                if (insShellAd.Assigned())
                {
                    ShellAdministratorInstalled = true;

                }
            }
        }
    }

}
