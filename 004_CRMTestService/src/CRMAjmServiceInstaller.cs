/*
 * Gives the installer the same base service name that CRMAjmService returns, plus a longer
 * description.
 */
using Dorlevel.Framework.Service;

namespace CRMTestService
{
    public class CRMAjmServiceInstaller : NWindowsServiceInstaller
    {
        protected override string GetBaseServiceName()
        {
            return "NetCRM AJM Service";
        }

        protected override string GetInstallerDescription()
        {
            return "NetCRM Asynch Job Manager Service";
        }
    }
}
