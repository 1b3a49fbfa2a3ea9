using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Dorlevel.Framework.Service
{
    /// <summary>
    /// Installs the program's Windows service under GetBaseServiceName, described by
    /// GetInstallerDescription, running as LocalSystem. RunInstaller is inherited, so installutil
    /// finds each subclass.
    /// </summary>
    [RunInstaller(true)]
    public abstract class NWindowsServiceInstaller : Installer
    {
        protected NWindowsServiceInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller
            {
                ServiceName = GetBaseServiceName(),
                DisplayName = GetBaseServiceName(),
                Description = GetInstallerDescription()
            });
        }

        protected abstract string GetBaseServiceName();

        protected abstract string GetInstallerDescription();
    }
}
