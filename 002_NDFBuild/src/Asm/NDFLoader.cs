/*
 * Loads an NDF package inside a throw-away application domain so that the assemblies it reads can
 * be released afterwards. A new domain probes the host's bin folder and the project assembly's
 * folder. An NDFAssemblyLoader is created there and called through a proxy, and the serializable
 * NDFPackageContent it returns is brought back to the caller.
 */
using System;
using System.IO;
using System.Reflection;
using Dorlevel.Framework.Diagnostics.Tracing;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Resource;
using NDF.Resources;

namespace NDF.Build.Asm
{
    public sealed class NDFLoader
    {
        public static NDFPackageContent LoadPackage(string projectAssembly, string[] entityAssemblies)
        {
            NTrace.Instance().Verbose(NLanguageResource.Translate(LangNDFLogs.PackageLoading),false);
            
            //Create application domain for loading assemblies
            AppDomainSetup ndfSetup = new AppDomainSetup();
            ndfSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            ndfSetup.PrivateBinPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin") + ";" + Path.GetDirectoryName(projectAssembly);
            ndfSetup.DisallowBindingRedirects = false;
            ndfSetup.DisallowCodeDownload = true;

            AppDomain ndfAppDomain = AppDomain.CreateDomain("ndf" + Guid.NewGuid(), AppDomain.CurrentDomain.Evidence, ndfSetup);
            
            NDFPackageContent result;
            try
            {
                // The loader type is taken from this assembly, whose full name is passed so the
                // new domain can load it. The cast yields a proxy because the type is a
                // MarshalByRefObject.
                NDFAssemblyLoader loader = ndfAppDomain.CreateInstanceAndUnwrap(Assembly.GetExecutingAssembly().FullName, typeof(NDFAssemblyLoader).FullName) as NDFAssemblyLoader;
                result = loader.LoadPackage(projectAssembly, entityAssemblies);
                NTrace.Instance().Verbose(NLanguageResource.Translate(LangNDFLogs.PackageLoadingSuccess), false);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                //Unloar application domain for release loaded assemblies
                AppDomain.Unload(ndfAppDomain);
            }
            return result;
        }
    }
}
