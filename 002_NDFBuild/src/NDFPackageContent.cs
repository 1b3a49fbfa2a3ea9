/*
 * Holds what NDFAssemblyLoader reads from an NDF package: the project file path, the project
 * description, the menu and the entity libraries. Both types are serializable, so a filled
 * instance can be returned by value from the loading application domain.
 */
using System;
using System.Reflection;
using NDF.Build.Menu;
using System.IO;
using Dorlevel.Framework.Utils.Extensions;
using NDF.Build.Web;

namespace NDF.Build
{
    [Serializable]
    public sealed class NDFPackageContent
    {
        public Assembly ProjectAssembly { get; set; }

        public string ProjectFile { get; set; }

        public NDFEntityLib[] EntityLibs { get; set; }

        public NDFMenu Menu { get; set; }

        public NDFProjectFile Project { get; set; }

        /// <summary>
        /// NDF lookup xml file name
        /// </summary>
        public string NDFLookupFile { get; set; }

        /// <summary>
        /// NDF Access file
        /// </summary>
        public string NDFAccessRightsFile { get; set; }
    }

    /// <summary>
    /// EntityLibrary
    /// </summary>
    [Serializable]
    public class NDFEntityLib
    {
        /// <summary>
        /// Assembly Name
        /// </summary>
        public string AssemblyFile { get; set; }

        public string[] EntityList { get; set; }

        /// <summary>
        /// Derived from the assembly path, so "C:\libs\App.Entities.dll" gives "App.Entities"; it
        /// is null when no path is assigned.
        /// </summary>
        public string Name
        {
            get
            {
                if (AssemblyFile.Assigned())
                {
                    return Path.GetFileNameWithoutExtension(AssemblyFile);
                }
                return null;
            }
        }
    }
}
