/*
 * Reads an NDF project package inside whichever application domain it is created in. The project
 * assembly supplies an XML project description and an optional JSON menu from its embedded
 * resources. Each entity assembly supplies the entity type names found in its Hibernate mappings.
 * LoadPackage is the single entry point: it calls the three private readers in turn and fills one
 * NDFPackageContent, and any reader can stop the load with a translated exception. Deriving from
 * MarshalByRefObject lets NDFLoader call it through a proxy from another domain.
 */
using System;
using System.Linq;
using System.Reflection;
using Dorlevel.Framework.Persister.Hibernate.Mapping;
using System.IO;
using Dorlevel.Framework.Utils.Extensions;
using NDF.Build.Menu;
using Dorlevel.Framework.Resource;
using NDF.Resources;
using Dorlevel.Framework.Utils.NToolkit;
using NDF.Build.Web;
using Dorlevel.Framework.Diagnostics.Tracing;
using Dorlevel.Framework.Types;

namespace NDF.Build.Asm
{
    internal class NDFAssemblyLoader : MarshalByRefObject
    {
        public NDFPackageContent LoadPackage(string assemblyFileName, string[] entityAssemblies)
        {
            NDFPackageContent result = new NDFPackageContent();

            result.ProjectFile = assemblyFileName;

            // The project assembly is loaded from a byte image, not from its path. The project
            // description is read before the menu, so a package without an application resource
            // fails before the menu is looked at.
            Assembly asm = Assembly.Load(File.ReadAllBytes(assemblyFileName));
            result.Project = GetNDFPackageFile(asm);
            result.Menu = LoadMenu(asm);
            result.EntityLibs = LoadEntityLibs(entityAssemblies);
            
            return result;
        }
        private NDFEntityLib[] LoadEntityLibs(string[] entityAssemblies)
        {
            // A missing list of entity assemblies gives null, not an empty array.
            if (entityAssemblies.NotAssigned())
                return null;

            NDFEntityLib[] entityLibs = new NDFEntityLib[entityAssemblies.Length];
            int i = 0;
            foreach (string file in entityAssemblies)
            {
                Assembly entityAsm = Assembly.LoadFrom(file);
                HbmMappingReader hbmReader = new HbmMappingReader(entityAsm, false);
                EntityMapping[] entityMappings = hbmReader.GetAllMappings();
                entityLibs[i++] = new NDFEntityLib
                {
                    AssemblyFile = file,
                    EntityList = entityMappings.Assigned() ? (from m in entityMappings select m.FullName.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)[0]).ToArray() : null
                };                
            }

            return entityLibs.ToArray();
        }

        private NDFMenu LoadMenu(Assembly assembly)
        {
            //Menu açılışında yüklenen linkleri belirleyen dosya
            var res = (from n in assembly.GetManifestResourceNames() where n.Contains("__ndfmenu.xml") select n).ToArray();
            // More than one menu resource is rejected outside the try block, so this message is
            // not replaced by the generic invalid-menu message below.
            if (res.Length > 1)
            {
                throw new Exception(NLanguageResource.Translate(LangNDFService.ShouldExistOnlyOneNDFMenu));
            }
            try
            {
                if (res.Length == 1)
                {
                    Stream reader = assembly.GetManifestResourceStream(res[0]);
                    using (StreamReader sr = new StreamReader(reader))
                    {
                        return Serializer.JSON.Deserialize<NDFMenu>(sr.ReadToEnd(), true);
                    }
                }
                return null;
            }
            catch (Exception)
            {
                // Any read or parse failure is reported only as an invalid menu file, and the
                // original exception is not kept.
                throw new Exception(NLanguageResource.Translate(LangNDFService.InvalidNDFMenuFile));
            }
        }

        private static NDFProjectFile GetNDFPackageFile(Assembly assembly)
        {
            var ndfAppFileName = (from name in assembly.GetManifestResourceNames() where name.Contains("__application.ndf") select name);
            if (ndfAppFileName.Count() == 0)
            {
                throw new Exception(NLanguageResource.Translate(LangNDFService.InvalidNDFApplication));
            }
            try
            {
                var result = Serializer.XmlDeserialize<NDFProjectFile>(assembly.GetManifestResourceStream(ndfAppFileName.ElementAt(0)), null);
                if (result.NotAssigned())
                {
                    throw new Exception(NLanguageResource.Translate(LangNDFService.InvalidNDFApplication));
                }
                return result;
            }
            catch (Exception ex)
            {
                // Every failure, including the null-result case thrown just above, ends as an
                // invalid-application exception that carries the cause as its inner exception.
                throw new Exception(NLanguageResource.Translate(LangNDFService.InvalidNDFApplication), ex);
            }
        }
    }
}
