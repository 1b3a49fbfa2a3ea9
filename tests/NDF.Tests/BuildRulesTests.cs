/*
 * Tests three rules of the package build. BuildUtils.GetNDFProjectInfo reads the NDF markers from
 * a project file. NDFRoot places added files under their folder chain. The web application builder
 * refuses content that lies outside the project's own folder. The first and last tests work on
 * temporary files or copies that they delete.
 */
using System.IO;
using NDF.Build;
using NDF.Build.Exceptions;
using NDF.Build.Web;
using Xunit;

namespace NDF.Tests
{
    /// <summary>
    /// In the collection of the package build, so that no two MSBuild evaluations or builds run at once.
    /// </summary>
    [Collection("MSBuild")]
    public class BuildRulesTests
    {
        /// <summary>
        /// The cases show the rules. Spaces around the GUID are trimmed. A GUID in braces, a
        /// repeated NDFProject element or a value that is not a GUID gives a null GUID, while the
        /// type is still read. A missing type gives None, and missing entity assemblies give null.
        /// </summary>
        [Theory]
        [InlineData("<NDFProject>0ffbb7dd-1353-41c9-b912-e49ce43090ca</NDFProject><NDFProjectType>CRM</NDFProjectType><NDFEntityAssemblies>A.Entity;B.Entity</NDFEntityAssemblies>", "0ffbb7dd-1353-41c9-b912-e49ce43090ca", NDFProjectType.CRM, "A.Entity;B.Entity")]
        [InlineData("<NDFProject> 0ffbb7dd-1353-41c9-b912-e49ce43090ca </NDFProject>", "0ffbb7dd-1353-41c9-b912-e49ce43090ca", NDFProjectType.None, null)]
        [InlineData("<NDFProject>{0ffbb7dd-1353-41c9-b912-e49ce43090ca}</NDFProject><NDFProjectType>HR</NDFProjectType>", null, NDFProjectType.HR, null)]
        [InlineData("<NDFProject>0ffbb7dd-1353-41c9-b912-e49ce43090ca</NDFProject><NDFProject>0ffbb7dd-1353-41c9-b912-e49ce43090ca</NDFProject>", null, NDFProjectType.None, null)]
        [InlineData("<NDFProject>12345</NDFProject>", null, NDFProjectType.None, null)]
        public void GetNDFProjectInfoReadsTheMarkers(string properties, string guid, NDFProjectType type, string assemblies)
        {
            // Each case wraps its properties in a minimal project file.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Project><PropertyGroup>" + properties + "</PropertyGroup></Project>");
            string readGuid, readAssemblies;
            NDFProjectType readType;
            BuildUtils.GetNDFProjectInfo(file, out readGuid, out readType, out readAssemblies);
            File.Delete(file);

            Assert.Equal(guid, readGuid);
            Assert.Equal(type, readType);
            Assert.Equal(assemblies, readAssemblies);
        }

        [Fact]
        public void AddItemPlacesFilesUnderTheirFolderChain()
        {
            var root = new NDFRoot();
            root.AddItem(@"Projects\Sales\Order.aspx");
            root.AddItem(@"Projects\Sales\List.aspx");
            root.AddItem(@"Projects\Main.aspx");

            // Projects is the only top-level item, and it holds two sub-items: the Sales folder
            // and Main.aspx.
            var projects = Assert.IsType<NDFDirectory>(Assert.Single(root.Items));
            Assert.Equal(2, projects.SubItems.Count);
            var sales = Assert.IsType<NDFDirectory>(root.GetItem("Projects/Sales"));
            Assert.Equal("Projects/Sales", sales.RelativePath);
            Assert.Equal(2, sales.SubItems.Count);
            // GetItem accepts either kind of slash and ignores case. A folder's RelativePath uses
            // forward slashes, while a file's keeps the backslashes it was added with. An unknown
            // path gives null.
            Assert.Equal(@"Projects\Sales\Order.aspx", Assert.IsType<NDFFile>(root.GetItem(@"projects\sales\ORDER.aspx")).RelativePath);
            Assert.Null(root.GetItem("Projects/Other"));
        }

        [Theory]
        [InlineData(@"Default.aspx")]
        [InlineData(@"Projects\Default.aspx")]
        [InlineData(@"Projects\Other\Default.aspx")]
        [InlineData(@"Scripts\SampleWeb\site.js")]
        public void ContentOutsideTheProjectFolderIsRejected(string include)
        {
            // Each case gets its own copy of the sample data, so rewriting the project file leaves
            // other copies, including the build fixture's, untouched.
            string root = SamplePackage.CopyData();
            try
            {
                string projectFile = Path.Combine(root, "SampleWeb", "SampleWeb.csproj");
                // The Web.config content item is swapped for the given include. Every case lies
                // outside Projects\SampleWeb: a file at the root, one directly under Projects, one
                // in another project's folder, and one under a folder that is merely named
                // SampleWeb.
                File.WriteAllText(projectFile, File.ReadAllText(projectFile).Replace("<Content Include=\"Web.config\" />", "<Content Include=\"" + include + "\" />"));
                var builder = new NDFWebApplicationBuilder(new NDFBuildProject(projectFile));
                // The exception is expected from BuildProject, not from constructing the builder.
                Assert.Throws<InvalidFolderHierarchyException>(() => builder.BuildProject());
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
