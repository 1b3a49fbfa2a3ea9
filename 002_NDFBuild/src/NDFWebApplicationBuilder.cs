/*
 * Turns a web application project into one merged NDF assembly. Before the build, it walks the
 * MSBuild project's Content and EmbeddedResource items. It checks where each item sits, records
 * its path in a new NDF project file, and points the Inherits attribute in markup at that file's
 * Id. Every processed item is then re-added as an EmbeddedResource whose LogicalName comes from
 * its path. It also embeds the serialized project file and an optional menu file. After the build,
 * it uses ILMerge to merge the DLLs in the output folder, minus a fixed exclusion list and any
 * entity libraries, into "<Id>.dll".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ILMerging;
using Microsoft.Build.Execution;
using NDF.Build.Exceptions;
using NDF.Build.Web;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Utils.NToolkit;

namespace NDF.Build
{
    /// <summary>
    /// NDFBuilder drives the build and calls the overridden DoPreBuild, DoPostBuild and
    /// GetDefaultBuildSettings hooks; _msBuildProject, Project, ProjectName and ProjectDirectory
    /// are not declared here.
    /// </summary>
    public class NDFWebApplicationBuilder : NDFBuilder
    {
        /// <summary>
        /// Created in PreProcessWebApplication and read later by FixMarkupTypes and DoPostBuild, so
        /// the pre-build step must run before either.
        /// </summary>
        private NDFProjectFile _webNdfProject;
        /// <summary>
        /// Extra DLL file names to leave out of the merge; the one-argument constructor passes
        /// null, which means only the common list applies.
        /// </summary>
        private string[] _entityLibs;

        /// <summary>
        /// File names left out of the merge; they are compared to FileInfo.Name with List.Contains,
        /// which matches exactly and is case-sensitive.
        /// </summary>
        private readonly string[] _commonExcludedDlls = {
            "ICSharpCode.SharpZipLib.dll",
            "Iesi.Collections.dll",
            "log4net.dll",

            "Dorlevel.B2B.BusinessLogic.dll",
            "Dorlevel.B2B.DataAccess.dll",
            "Dorlevel.B2B.Entity.dll",
            "Dorlevel.B2B.Resource.dll",
            "Dorlevel.B2B.Web.Helper.dll",

            "NDF.Extensions.HR.dll",
            "Dorlevel.HR.Catalogs.dll",
            "Dorlevel.HR.Resource.dll",
            "Dorlevel.HR.Entity.dll",
            "Dorlevel.HR.Lib.dll",

            "Dorlevel.HR.Web.dll",

            "Dorlevel.Forerunner.dll",
            "Interop.NetBridge.dll",
            "Interop.RCFRBridge.dll",
            "Microsoft.Data.ConnectionUI.Dialog.dll",
            "Microsoft.Data.ConnectionUI.dll",
            "Dorlevel.Framework.Core.dll",
            "Dorlevel.Framework.Entity.dll", 
            "Dorlevel.Framework.Persister.dll",
            "Dorlevel.Framework.Resource.dll",
            "Dorlevel.Framework.Common.dll",
            "Dorlevel.Framework.AJM.dll",
            "Dorlevel.Framework.AJM.Contracts.dll",
            "Dorlevel.Framework.Utils.dll",
            "Dorlevel.Framework.Web.dll",
            "Dorlevel.Reporting.Engine.dll",
            "Dorlevel.Reporting.Web.dll",

            "Newtonsoft.Json.dll",
            "NHibernate.dll",
            "Polenter.SharpSerializer.dll",
           
            "NDF.Resources.dll",
            "NDF.Build.dll",
            "NDF.Library.dll",
            "NDF.Service.Shared.dll",
            "NDF.Web.Engine.dll",
           
            "NDF.Extensions.ERP.dll",
            "Dorlevel.ERP.Catalogs.dll",
            "Dorlevel.ERP.Resource.dll",
            "Dorlevel.ERP.Entity.dll",
           
            "Dorlevel.CRM.Catalogs.dll",
            "Dorlevel.CRM.Resource.dll",
            "Dorlevel.CRM.Entity.dll",
            "Dorlevel.CRM.Lib.dll",

            "NDF.Web.Controls.Core.dll",
            "ReportingServicesLibrary.dll",
            "NDF.Web.Controls.Designer.dll",
            "NDF.Web.Controls.dll",
           
            "Oracle.DataAccess.dll",

            "Aspose.Cells.ReportingServices.dll",
            "Aspose.Words.ReportingServices.dll",
            "Google.GData.AccessControl.dll",
            "Google.GData.Client.dll",
            "Google.GData.Documents.dll",
            "Google.GData.Extensions.dll",
            "Microsoft.ApplicationServer.Caching.Client.dll",
            "Microsoft.ApplicationServer.Caching.Core.dll",
            "Ciloci.Flee.dll",
            "Telerik.Web.Mvc.dll"
        };

        public NDFWebApplicationBuilder(NDFBuildProject projectFile)
            : this(projectFile, null)
        { }
        public NDFWebApplicationBuilder(NDFBuildProject projectFile, string[] entityLibs)
            : base(projectFile)
        {
            _entityLibs = entityLibs;
        }


        #region OverridedMethod
        protected override void DoPreBuild()
        {
            PreProcessWebApplication();
        }
        protected override void DoPostBuild()
        {
            // The OutputPath property is taken relative to the project directory; with the default
            // settings it is a fresh GUID-named folder.
            string outputPath = Path.Combine(this.ProjectDirectory, _msBuildProject.GetPropertyValue(OUTPUT_PATH_KEY));

            //OutputPath altindaki tum dlll'ler islenir
            MergeAssemblies(
                           Path.Combine(outputPath, _webNdfProject.Id + ".dll"),
                           outputPath);
        }
        protected override BuildSettings GetDefaultBuildSettings()
        {
            BuildSettings settings = BuildSettings.NewSettings();
            settings.Configuration = BuildConfiguration.Release;
            settings.Platform = BuildPlatform.AnyCPU;
            // A new GUID on each call gives every build its own output folder.
            settings.OutputPath = Guid.NewGuid().ToString();

            return settings;
        }
        #endregion


        #region   Privates

        /// <summary>
        /// Item changes are gathered in lists during the first loop and applied afterwards, so
        /// Items is not modified while it is being enumerated.
        /// </summary>
        private void PreProcessWebApplication()
        {
            List<Microsoft.Build.Evaluation.ProjectItem> processedItems = new List<Microsoft.Build.Evaluation.ProjectItem>();            
            List<Microsoft.Build.Evaluation.ProjectItem> processedResourceItems = new List<Microsoft.Build.Evaluation.ProjectItem>();
            _webNdfProject = new NDFProjectFile(Project.NDFGuid, ProjectName);

            foreach (var item in _msBuildProject.Items)
            {
                // Other item types, such as Compile, are left untouched.
                if (item.ItemType != "Content" && item.ItemType != "EmbeddedResource")
                    continue;

                //Path'e gore sadece file name alinir
                string fileName = Path.GetFileName(item.EvaluatedInclude);

                // Special items are not checked, not recorded and not re-embedded, so they keep
                // their original item type.
                if (IsSpecialItem(fileName))
                    continue;

                // Throws on the first misplaced item, which stops preprocessing before that item
                // is recorded.
                CheckFolderHierarchy(item.UnevaluatedInclude);
                _webNdfProject.ProjectDirectory.AddItem(item.UnevaluatedInclude);

                string extension = Path.GetExtension(fileName);
                if (item.ItemType == "Content")
                {
                    processedItems.Add(item);
                    // Content markup is rewritten on disk before it is embedded, so the embedded
                    // copy carries the new Inherits value.
                    FixMarkupTypes(Path.Combine(this.ProjectDirectory, item.EvaluatedInclude), this.ProjectName);
                }
                if (item.ItemType == "EmbeddedResource")
                {
                    processedResourceItems.Add(item);
                }
            }

            //Mevcut Item'lar proje dosyasindan cikarilarak yeniden eklenir
            foreach (var item in processedItems)
            {
                // The item is replaced rather than edited, so the re-added item carries only the
                // LogicalName metadata.
                _msBuildProject.RemoveItem(item);

                List<KeyValuePair<string, string>> metadatas = new List<KeyValuePair<string, string>>();
                // Example: RootNamespace "Acme.Web" and include "Projects\Sales\Default.aspx" give
                // LogicalName "Acme.Web.Projects.Sales.Default.aspx".
                metadatas.Add(new KeyValuePair<string, string>("LogicalName", string.Format("{0}.{1}", _msBuildProject.GetPropertyValue("RootNamespace"), item.UnevaluatedInclude.Replace("/", ".").Replace(@"\", "."))));
                _msBuildProject.AddItem("EmbeddedResource", item.UnevaluatedInclude, metadatas);
            }


            foreach (var item in processedResourceItems)
            {
                // Existing embedded resources are renamed the same way, which replaces any
                // LogicalName they had before.
                _msBuildProject.RemoveItem(item);

                List<KeyValuePair<string, string>> metadatas = new List<KeyValuePair<string, string>>();
                metadatas.Add(new KeyValuePair<string, string>("LogicalName", string.Format("{0}.{1}", _msBuildProject.GetPropertyValue("RootNamespace"), item.UnevaluatedInclude.Replace("/", ".").Replace(@"\", "."))));
                _msBuildProject.AddItem("EmbeddedResource", item.UnevaluatedInclude, metadatas);
            }

            // Serialization happens after both loops, once the item tree in _webNdfProject is
            // complete.
            AddProjectFileToProject();
            AddMenuFile();
        }

        private void AddMenuFile()
        {
            string menuFilePath = Path.Combine(this.ProjectDirectory, NFiles.NDF.MENU_FILE);
            // The menu file is optional and is added by its full path rather than by a relative
            // include.
            if (File.Exists(menuFilePath))
                _msBuildProject.AddItem("EmbeddedResource", menuFilePath);
        }
        private void AddProjectFileToProject()
        {
            // The file is written to disk first so that it exists when the build embeds it.
            Serializer.XmlSerialize<NDFProjectFile>(Path.Combine(this.ProjectDirectory, NFiles.NDF.APP_FILE), _webNdfProject, null);
            _msBuildProject.AddItem("EmbeddedResource", NFiles.NDF.APP_FILE);
        }

        private void CheckFolderHierarchy(string itemPath)
        {
            // Only backslashes separate the segments, matching the include form MSBuild uses.
            string[] folderHierarchy = itemPath.Split('\\');

            if (folderHierarchy.Length == 0)
                throw new InvalidFolderHierarchyException();

            // A special first folder, such as "App_Data\x.xml", passes at any depth.
            if (IsSpecialFolder(folderHierarchy[0]))
                return;

            // At least a folder, a project folder and a file are needed, so "Default.aspx" or
            // "Projects\a.aspx" throws.
            if (folderHierarchy.Length < 3)
                throw new InvalidFolderHierarchyException();

            // Example: with ProjectName "Sales", "Projects\Sales\Default.aspx" passes and
            // "Projects\Other\Default.aspx" throws.
            if (!folderHierarchy[0].IsEqual("Projects") || !folderHierarchy[1].IsEqual(ProjectName))
                throw new InvalidFolderHierarchyException();
        }
        private void FixMarkupTypes(string filePath, string assemblyName)
        {
            string fileExtension = Path.GetExtension(filePath);
            if (fileExtension.IsEqual(".aspx")
             || fileExtension.IsEqual(".ascx")
             || fileExtension.IsEqual(".Master"))
            {
                string content = File.ReadAllText(filePath);
                // The lookbehind matches the text after Inherits=" up to the next quote, with
                // optional spaces around the equals sign.
                string pattern = @"(?<=Inherits[\s]*=[\s]*"")[^""]*";
                Regex r = new Regex(pattern);

                Match result = r.Match(content);

                if (result.Success)
                {
                    // Keeps only the type name, dropping any assembly part after the first comma.
                    string codebehindClass = result.Value.Split(',')[0];
                    // Clears read-only and other attributes so the rewrite can succeed.
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    // Only the first match is replaced; for example, Inherits="App.Page1, Old"
                    // becomes "App.Page1, <Id>".
                    content = r.Replace(content, string.Format("{0}, {1}", codebehindClass, _webNdfProject.Id), 1);
                    File.WriteAllText(filePath, content);
                }
            }
        }
        private bool IsSpecialFolder(string folderName)
        {
            return (folderName.IsEqual(NFiles.WEB.PROPERTIES_FOLDER)
                 || folderName.IsEqual(NFiles.WEB.APP_DATA_FOLDER)
                 || folderName.IsEqual(NFiles.WEB.APP_CODE_FOLDER)
                 || folderName.IsEqual(NFiles.NDF.LIB_FOLDER)//_Lib folderi
                 || folderName.IsEqual("My Project")
                 || folderName.IsEqual("Cache")
                 || folderName.IsEqual("config")
                 || folderName.IsEqual("Log"));
        }
        private bool IsSpecialItem(string fileName)
        {
            return (fileName.IsEqual(NFiles.WEB.WEB_CONFIG)
                 || fileName.IsEqual(NFiles.WEB.WEB_CONFIG_DEBUG)
                 || fileName.IsEqual(NFiles.WEB.WEB_CONFIG_RELEASE)
                 || fileName.IsEqual("Global.asax")
                 || fileName.IsEqual(NFiles.NDF.APP_FILE)//__application.ndf
                 || fileName.IsEqual("hibernate.cfg.xml")
                 || fileName.IsEqual("Lookup.aspx")
                 || fileName.IsEqual("BeniOku.txt")
                 || fileName.IsEqual("project.ref"));//Build sirasinda Projenin refererans aldigi diger build dosyalari oldugu icin exclude edilmelidir                 
        }

        private void MergeAssemblies(string outputFile, string assemblyPath)
        {
            ILMerge ilMerge = new ILMerge();
            ilMerge.OutputFile = outputFile;

            //Assemblies in the directory
            DirectoryInfo diPath = new DirectoryInfo(assemblyPath);
            FileInfo[] dlls = diPath.GetFiles("*.dll");

            //Common excluded dll's
            List<string> excludedFiles = new List<string>(_commonExcludedDlls);
            // Entity libraries supplied by the caller are excluded together with the common list.
            if (_entityLibs.Assigned())
                excludedFiles.AddRange(_entityLibs);

            List<string> assemblies = new List<string>();
            //Prepare valid file names
            foreach (FileInfo file in dlls)
            {
                // Only the directory's top-level "*.dll" files are considered, and they are passed
                // by full path.
                if (!excludedFiles.Contains(file.Name))
                    assemblies.Add(file.FullName);
            }

            ilMerge.SetInputAssemblies(assemblies.ToArray());
            // Produces a library rather than an executable.
            ilMerge.TargetKind = ILMerge.Kind.Dll;
            // Targets .NET 4 through the folder of the running framework.
            ilMerge.SetTargetPlatform("v4", System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory());
            ilMerge.Merge();
        }

        #endregion

    }
}
