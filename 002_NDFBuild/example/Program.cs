using System;
using System.IO;
using System.Linq;
using NDF.Build.Asm;
using NDF.Build.Menu;

namespace NDF.Build.Example
{
    /// <summary>
    /// Builds the NDF package of the web project given by path, then reads the package back.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Returns 2 on a usage error, 1 when the build does not succeed, and 0 after the package
        /// has been read back.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: NDF.Build.Example.exe <web project .csproj>");
                return 2;
            }
            // The full path keeps the sibling folder derived below the same however the argument
            // was written.
            string projectFile = Path.GetFullPath(args[0]);

            string guid;
            NDFProjectType projectType;
            string entityAssemblies;
            BuildUtils.GetNDFProjectInfo(projectFile, out guid, out projectType, out entityAssemblies);
            // A null list gives no names. "A; B;;" gives "A" and "B", because empty entries are
            // dropped and each name is trimmed.
            string[] entityNames = (entityAssemblies ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).ToArray();

            // Each entity name reaches the builder as a file name with ".dll" appended.
            NDFWebApplicationBuilder builder = new NDFWebApplicationBuilder(new NDFBuildProject(projectFile), entityNames.Select(n => n + ".dll").ToArray());
            builder.BuildMessageReceieved += (sender, e) => Console.WriteLine(((NDFBuildEventArgs)e).Message);
            BuildResult result = builder.BuildProject();
            Console.WriteLine("Build: {0}", result.Status);
            if (result.Status != BuildStatus.Success)
            {
                return 1;
            }

            // The builder builds a copy of the project folder with "NDF" added to its name.
            string outputFolder = Path.Combine(Path.GetDirectoryName(projectFile) + "NDF", builder.OutputPath);
            // The package file is named after the project GUID and sits in the output folder.
            string package = Path.Combine(outputFolder, guid + ".dll");
            Console.WriteLine("Package: {0}", package);

            // Entity assemblies are read from the same output folder as the package.
            NDFPackageContent content = NDFLoader.LoadPackage(package, entityNames.Select(n => Path.Combine(outputFolder, n + ".dll")).ToArray());
            Console.WriteLine("Project: {0} ({1})", content.Project.Name, content.Project.Id);
            if (content.Menu != null)
            {
                Console.WriteLine("Menu: {0}", content.Menu.MenuTitle);
                PrintMenu(content.Menu.Items, "  ");
            }
            // A null library list prints nothing.
            foreach (NDFEntityLib lib in content.EntityLibs ?? new NDFEntityLib[0])
            {
                Console.WriteLine("Entities of {0}: {1}", lib.Name, string.Join(", ", lib.EntityList ?? new string[0]));
            }
            return 0;
        }

        /// <summary>
        /// Pages print their path. Folders print their display text, then their children two spaces
        /// deeper per level.
        /// </summary>
        private static void PrintMenu(System.Collections.Generic.List<NDFMenuItem> items, string indent)
        {
            foreach (NDFMenuItem item in items)
            {
                NDFMenuPage page = item as NDFMenuPage;
                Console.WriteLine("{0}{1} {2}", indent, item.Display, page != null ? page.Path : "");
                NDFMenuFolder folder = item as NDFMenuFolder;
                if (folder != null)
                {
                    PrintMenu(folder.Items, indent + "  ");
                }
            }
        }
    }
}
