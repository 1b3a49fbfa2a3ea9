/*
 * Holds the build configuration, platform and output folder. Instances come only from NewSettings,
 * which yields Release, AnyCPU and "bin".
 */
namespace NDF.Build
{
    public class BuildSettings
    {
        public BuildConfiguration Configuration { get; set; }
        public BuildPlatform Platform { get; set; }
        public string OutputPath { get; set; }

        public static BuildSettings NewSettings()
        {
            return new BuildSettings();
        }
        private BuildSettings()
        {
            this.Configuration = BuildConfiguration.Release;
            this.Platform = BuildPlatform.AnyCPU;
            this.OutputPath = "bin";
        }
    }
}
