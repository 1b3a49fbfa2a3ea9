/*
 * Base class for building an NDF project with MSBuild without touching its source folder. The
 * constructor copies the project folder to a sibling folder and loads the copied project file with
 * Release and AnyCPU global properties. It also registers an NDFBuildLogger whose messages are
 * forwarded through BuildMessageReceieved. BuildProject then sets the output path and recreates
 * the output folder. It runs the subclass's DoPreBuild, then the MSBuild build, then DoPostBuild
 * on success only. Subclasses supply the default settings and the pre-build and post-build steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Build;
using Microsoft.Build.Framework;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Utils.NToolkit;
using Microsoft.Build.Evaluation;
using System.Globalization;
using Microsoft.Build.Execution;
using Dorlevel.Framework.Diagnostics.Tracing;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Resource;
using NDF.Resources;

namespace NDF.Build
{
    public abstract class NDFBuilder
    {
        protected const string PROJECT_TYPE_KEY = "ProjectTypeGuids";
        protected const string OUTPUT_PATH_KEY = "OutputPath";
        protected static readonly CultureInfo Culture = CultureInfo.GetCultureInfo("en-US");

        #region private members
        /// <summary>
        /// Each builder owns its collection, so the copied project and its logger do not mix with
        /// other builders or with NDFBuildProject's collection.
        /// </summary>
        private ProjectCollection _projectCollection = new ProjectCollection();
        protected Project _msBuildProject;
        private string _projectPath;
        private string _projectName;
        #endregion

        #region properties
        public NDFBuildProject Project { get; protected set; }
        protected string ProjectDirectory
        {
            get
            {
                if (_projectPath.NotAssigned())
                {
                    // This value is cached from the loaded copy's path, so it names the copied
                    // folder, not the NDFBuildProject's folder.
                    _projectPath = Path.GetDirectoryName(_msBuildProject.FullPath);
                }
                return _projectPath;
            }
        }
        protected string ProjectName
        {
            get
            {
                if (_projectName.NotAssigned())
                {
                    _projectName = Path.GetFileNameWithoutExtension(_msBuildProject.FullPath);
                }
                return _projectName;
            }
        }
        #endregion
        #region events
        public event EventHandler BuildMessageReceieved;
        #endregion

        #region public members

        #region constructors
        public NDFBuilder(NDFBuildProject project)
        {
            if (!project.IsNDFProject)
            {
                throw new Exception("NDF projesi dışındaki projeler derlenemez");
            }

            _projectCollection.UnregisterAllLoggers();
            _projectCollection.UnloadAllProjects();
            // The copy replaces any earlier one, so edits made in a previous copy are lost each
            // time a builder is created.
            string newProjectPath = Path.Combine(CreateCopyOfProject(project.Directory), Path.GetFileName(project.FullName));
            this._msBuildProject = new Project
                (
                    newProjectPath, 
                    new Dictionary<string, string>{ { "Configuration","Release"},{ "Platform","AnyCPU"} }, 
                    null, 
                    this._projectCollection
                );
            this.Project = project;
            // The logger is registered after the project is loaded and before any build, so it
            // sees every event of the builds that follow.
            this.SetProjectLogger();
        } 
        #endregion
        #region project compile members
        
        /// <summary>
        /// Projeyi derler.
        /// </summary>
        public BuildResult BuildProject()
        {
            return this.BuildProject(this.GetDefaultBuildSettings());
        }
        /// <summary>
        /// Projeyi derler.
        /// </summary>
        public BuildResult BuildProject(BuildSettings conf)
        {
            #region prepare settings
            // The output path is applied as a project property first because
            // PrepareOutputdirectory reads it back from the project.
            this._msBuildProject.SetProperty(OUTPUT_PATH_KEY, conf.OutputPath);
            #endregion

            this.PrepareOutputdirectory();
            
            this.DoPreBuild();

            // Build runs the project's default targets and returns false on failure; its messages
            // reach subscribers through the registered logger.
            bool res = this._msBuildProject.Build();

            if (res)
            {
                this.DoPostBuild();
            }

            if(!res)
            {
                return new BuildResult { Status = BuildStatus.Error };
            }

            return new BuildResult {Status = BuildStatus.Success };
        }
        #endregion
        #region project utils members

        public string OutputPath
        {
            get
            {
                // Returns the evaluated OutputPath property, or an empty string when no project is
                // loaded.
                if (this._msBuildProject == null)
                {
                    return string.Empty;
                }
                return this._msBuildProject.GetPropertyValue(OUTPUT_PATH_KEY);
            }
        }

        #endregion
        #endregion
        #region protected members
        /// <summary>
        /// Proje derlenmesi öncesi gerekli yapılandırmaları içerir.
        /// </summary>
        protected abstract void DoPreBuild();
        /// <summary>
        /// Derleme işlemi sonrası yapılması gerekenleri içerir.
        /// </summary>
        protected abstract void DoPostBuild();
        /// <summary>
        /// Ndf tipine göre default build seçeneklerini içerir.
        /// </summary>
        protected abstract BuildSettings GetDefaultBuildSettings();
        #endregion
        #region private members
        private string CreateCopyOfProject(string folder)
        {
            // Trailing separators are stripped so the suffix lands on the folder name:
            // "C:\src\App\" becomes "C:\src\AppNDF", a sibling of the source folder.
            string tempFolder = folder.TrimEnd('\\');
            string tempFolderL = tempFolder.TrimEnd('/');
            string newFolder = tempFolderL + "NDF";

            if (Directory.Exists(newFolder))
            {
                FileSystem.DeleteDirectory(newFolder, true);
            }

            FileSystem.CopyDirectory(tempFolderL, newFolder);

            return newFolder;
        }

        private static void DeleteDirectory(string target_dir)
        {
            string[] files = Directory.GetFiles(target_dir);
            string[] dirs = Directory.GetDirectories(target_dir);

            foreach (string file in files)
            {
                File.SetAttributes(file, FileAttributes.Normal);

                File.Delete(file);
            }

            foreach (string dir in dirs)
            {
                DeleteDirectory(dir);
            }

            Directory.Delete(target_dir, false);
        }

        private void SetProjectLogger()
        {
            var logger = new NDFBuildLogger();
            logger.BuildMessageReceieved += logger_BuildMessageReceieved;
            _projectCollection.RegisterLogger(logger);
        }
        private void logger_BuildMessageReceieved(object sender, EventArgs e)
        {
            // Copying the delegate to a local keeps a subscriber removed on another thread,
            // between the check and the call, from causing a null call. With no subscriber the
            // message is dropped.
            EventHandler handler = BuildMessageReceieved;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        protected virtual void PrepareOutputdirectory()
        {
            // Path.Combine returns the output path unchanged when it is absolute, and a relative
            // one such as "bin" becomes "<copy folder>\bin".
            string outDirFullPath = Path.Combine(this.ProjectDirectory, this._msBuildProject.GetPropertyValue(OUTPUT_PATH_KEY));
            if (Directory.Exists(outDirFullPath))
            {
                // The folder is deleted with its contents and created again, so each build starts
                // from an empty, hidden output folder.
                Directory.Delete(outDirFullPath,true);
            }
            DirectoryInfo di = Directory.CreateDirectory(outDirFullPath);
            di.Attributes = di.Attributes | FileAttributes.Hidden;
        }
        #endregion
    }
    #region events
    /// <summary>
    /// Message payload raised by NDFBuildLogger; the logger fills the location fields only for
    /// errors and warnings.
    /// </summary>
    public class NDFBuildEventArgs : EventArgs
    {
        public string Message { get; set; }
        public NDFBuildMessageType NdfBuildMessageType { get; set; }
        public string TimeStamp { get; set; }
        public string File { get; set; }
        public int Line { get; set; }
        public int Column { get; set; }
        public string Project { get; set; }
        public string Description { get; set; }
        public bool AlertMessage { get; set; }
    }

    #endregion
}
