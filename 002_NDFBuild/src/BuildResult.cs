/*
 * Carries the outcome of a build: its status and an output path.
 */
namespace NDF.Build
{
    public class BuildResult
    {
        public BuildStatus Status { get; set; }
        public string OutputPath { get; set; }
    }
}
