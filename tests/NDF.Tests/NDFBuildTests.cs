/*
 * Builds the SampleWeb project of the test data into an NDF package once, then checks three
 * things: the build status and output, the rewritten pages, and what NDFLoader reads back from the
 * package. SamplePackage is an xUnit class fixture, so its constructor builds before the first
 * test, and Dispose deletes the copied folder after the last one. The package assembly is named
 * after the project's NDF GUID and is found under the output path the builder reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NDF.Build;
using NDF.Build.Asm;
using NDF.Build.Menu;
using Xunit;

namespace NDF.Tests
{
    /// <summary>
    /// Builds the package of Data/SampleWeb once, from a copy in a temporary folder.
    /// </summary>
    public class SamplePackage : IDisposable
    {
        public const string NDFGuid = "0ffbb7dd-1353-41c9-b912-e49ce43090ca";
        /// <summary>
        /// This initializer runs before the constructor body, so the copy exists when the builder
        /// is made.
        /// </summary>
        public readonly string Root = CopyData();
        public readonly List<NDFBuildEventArgs> Messages = new List<NDFBuildEventArgs>();
        public readonly BuildResult Result;
        public readonly string OutputFolder;

        public SamplePackage()
        {
            // SampleEntity.dll is passed as the entity assembly list; the load test later expects
            // its Customer type to be listed.
            var builder = new NDFWebApplicationBuilder(new NDFBuildProject(Path.Combine(Root, "SampleWeb", "SampleWeb.csproj")), new[] { "SampleEntity.dll" });
            // Every build message is cast to NDFBuildEventArgs, and one of any other type would
            // throw inside the handler.
            builder.BuildMessageReceieved += (sender, e) => Messages.Add((NDFBuildEventArgs)e);
            Result = builder.BuildProject();
            OutputFolder = Path.Combine(Root, "SampleWebNDF", builder.OutputPath);
        }

        public static string CopyData()
        {
            // Each call copies into a new folder named from a GUID, so copies never collide.
            string root = Path.Combine(Path.GetTempPath(), "ndf" + Guid.NewGuid().ToString("N"));
            Dorlevel.Framework.Utils.NToolkit.FileSystem.CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"), root);
            return root;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// Shares the MSBuild collection with BuildRulesTests, so the two classes never build at the
    /// same time.
    /// </summary>
    [Collection("MSBuild")]
    public class NDFBuildTests : IClassFixture<SamplePackage>
    {
        private readonly SamplePackage package;

        public NDFBuildTests(SamplePackage package)
        {
            this.package = package;
        }

        [Fact]
        public void BuildProjectMergesTheProjectIntoItsPackage()
        {
            Assert.Equal(BuildStatus.Success, package.Result.Status);
            // The build reports the project's own output with a message that starts with its name
            // and an arrow.
            Assert.Contains(package.Messages, m => m.Message.StartsWith("SampleWeb -> "));
            Assert.True(File.Exists(Path.Combine(package.OutputFolder, SamplePackage.NDFGuid + ".dll")));
        }

        [Fact]
        public void PagesInheritFromThePackage()
        {
            string page = File.ReadAllText(Path.Combine(package.Root, "SampleWebNDF", "Projects", "SampleWeb", "Customers.aspx"));
            // In the package copy, pages inherit from their code-behind class inside the
            // GUID-named assembly.
            Assert.Contains("Inherits=\"SampleWeb.Projects.SampleWeb.Customers, " + SamplePackage.NDFGuid + "\"", page);
        }

        [Fact]
        public void LoadPackageReadsManifestMenuAndEntityTypes()
        {
            // The package is loaded with SampleEntity.dll from the output folder as its entity
            // library. The menu holds a page first and then a Sales folder with one entry.
            NDFPackageContent content = NDFLoader.LoadPackage(
                Path.Combine(package.OutputFolder, SamplePackage.NDFGuid + ".dll"),
                new[] { Path.Combine(package.OutputFolder, "SampleEntity.dll") });

            Assert.Equal("SampleWeb", content.Project.Name);
            Assert.Equal(SamplePackage.NDFGuid, content.Project.Id);
            Assert.NotNull(content.Project.ProjectDirectory.GetItem("Projects/SampleWeb/Customers.aspx"));
            Assert.Equal("Sample", content.Menu.MenuTitle);
            Assert.Equal("Projects/SampleWeb/Customers.aspx", Assert.IsType<NDFMenuPage>(content.Menu.Items[0]).Path);
            Assert.Equal("Sales", Assert.IsType<NDFMenuFolder>(content.Menu.Items[1]).Items.Single().Display);
            Assert.Equal(new[] { "SampleEntity.Customer" }, content.EntityLibs.Single().EntityList);
        }
    }
}
