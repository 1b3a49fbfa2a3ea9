/*
 * Wraps an MSBuild project file for reading and adding files. The constructor loads the file into
 * a private ProjectCollection, works out whether it is an NDF project and starts watching the
 * file. The watcher only sets a flag. The next read of MsBuildProject sees the flag, unloads the
 * collection and loads the file again, so outside edits are picked up lazily and not on the
 * watcher's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Build.Evaluation;

namespace NDF.Build
{
    public class NDFBuildProject
    {
        #region private members
        private Project _msBuildProject;
        private ProjectCollection _projectCollection = new ProjectCollection();
        private FileSystemWatcher _projectFileWatcher;
		private bool _projectFileChanged;
        #endregion

        #region properties
        public string Name { get; internal set; }
        public string FullName { get; internal set; }
        public string Directory { get; internal set; }
        public bool IsNDFProject { get; internal set; }
        public string NDFGuid { get; internal set; }
        public string OutputDirectory { get; internal set; }
        public Project MsBuildProject
        {
            get
            {
                if (_projectFileChanged)
                {
                    ReloadProject();
                    _projectFileChanged = false;
                }
                return _msBuildProject;
            }
        }
        #endregion

        #region constructors
        public NDFBuildProject(string projectFile)
        {
            if (!File.Exists(projectFile))
			{
				throw new Exception();
			}
			this.FullName = projectFile;
            this.Name = Path.GetFileNameWithoutExtension(projectFile);
            this.Directory = Path.GetDirectoryName(projectFile);
            this.OutputDirectory = Path.Combine(Directory,"bin");
            this._msBuildProject = new Project(this.FullName, null, null, this._projectCollection);
            // The watcher filter is the project file's own name, so changes to other files in the
            // folder are ignored.
            _projectFileWatcher = new FileSystemWatcher(Directory, Path.GetFileName(FullName));
            _projectFileWatcher.Changed += _projectFileWatcher_Changed;
            _projectFileWatcher.EnableRaisingEvents = true;

            string projGuid = null;
            NDFProjectType p;
            string assemblies = null;
            BuildUtils.GetNDFProjectInfo(projectFile, out projGuid, out p, out assemblies);

            // A project counts as NDF only when BuildUtils found both a valid GUID and a project
            // type other than None.
            if (!string.IsNullOrEmpty(projGuid) && p != NDFProjectType.None)
			{
				this.IsNDFProject = true;
				this.NDFGuid = projGuid;
			}
        }
        private void _projectFileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            _projectFileChanged = true;
        } 
        #endregion

        #region public members
        public void AddItem(string item, string itemType, string content)
        {
            // The item path is resolved against the project folder, and any existing file there is
            // overwritten.
            var itmPath = GetAbsolutePath(item);
            File.WriteAllText(itmPath, content);
		}

        public string[] GetItemsWithExtension(string extension)
        {
            List<string> items = new List<string>();
			foreach (ProjectItem project in this.MsBuildProject.Items)
			{
				// Matches the evaluated include text by suffix and is case-sensitive, so ".aspx"
				// finds "Default.aspx" but not "Default.ASPX".
				if (project.EvaluatedInclude.EndsWith(extension))
				{
					items.Add(project.EvaluatedInclude);
				}
			}
			return items.ToArray();
        }		
        #endregion

        #region private members
        void ReloadProject()
        {
            // Unloading every project in the private collection first lets the same file be loaded
            // into it again.
            _projectCollection.UnregisterAllLoggers();
            _projectCollection.UnloadAllProjects();
            _msBuildProject = new Project(this.FullName, null, null, this._projectCollection);
        }
        public string GetAbsolutePath(string item)
        {
            return Path.Combine(this.Directory, item);
        }
        #endregion
    }
}
