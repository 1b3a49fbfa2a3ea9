// Stand-in for the ILMerge library (namespace ILMerging), which no registry serves here: it keeps
// the members NDF.Build calls and hands the merge to ILRepack.
using ILRepacking;

namespace ILMerging
{
    public class ILMerge
    {
        public enum Kind
        {
            Dll,
            Exe,
            WinExe
        }

        private string[] inputAssemblies;
        private string targetPlatformVersion;
        private string targetPlatformDirectory;

        public string OutputFile { get; set; }

        /// <summary>
        /// TargetKind starts as Dll here, whereas ILMerge's own Kind also has
        /// SameAsPrimaryAssembly, which is its default.
        /// </summary>
        public Kind TargetKind { get; set; }

        public void SetInputAssemblies(string[] assemblies)
        {
            inputAssemblies = assemblies;
        }

        public void SetTargetPlatform(string platform, string directory)
        {
            targetPlatformVersion = platform;
            targetPlatformDirectory = directory;
        }

        public void Merge()
        {
            var options = new RepackOptions
            {
                InputAssemblies = inputAssemblies,
                OutputFile = OutputFile,
                TargetKind = (ILRepack.Kind)TargetKind,
                TargetPlatformVersion = targetPlatformVersion,
                TargetPlatformDirectory = targetPlatformDirectory,
                SearchDirectories = new string[0]
            };
            new ILRepack(options).Repack();
        }
    }
}
