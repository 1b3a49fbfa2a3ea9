/*
 * Checks that NLanguageResource.Translate returns a member's resx text, with placeholders and line
 * breaks left as they are, and falls back to the member's own name when it has no text.
 */
using Dorlevel.Framework.Resource;
using NDF.Resources;
using Xunit;

namespace NDF.Tests
{
    public class TranslateTests
    {
        [Fact]
        public void MemberTranslatesToTheTextOfItsResx()
        {
            Assert.Equal("NDFPackage {0} is saved.", NLanguageResource.Translate(LangNDFService.PackageSaved));
            Assert.Equal("Lookup exists with given code.", NLanguageResource.Translate(LangNDFCommon.LookupExists));
            Assert.Equal("Invalid NDF menu file, file : {0}\nError : {1}", NLanguageResource.Translate(LangNDFService.InvalidNDFMenuFile));
        }

        [Fact]
        public void MemberWithoutTextTranslatesToItsName()
        {
            Assert.Equal("NoLookupDefinitionsFoundToImport", NLanguageResource.Translate(LangNDFService.NoLookupDefinitionsFoundToImport));
            Assert.Equal("PackageLoading", NLanguageResource.Translate(LangNDFLogs.PackageLoading));
        }
    }
}
