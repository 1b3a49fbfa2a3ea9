// Stand-in for the SolidWorks API (SolidWorks.Interop.swpublished, swconst and SolidWorksTools):
// only the members the DorlevelBOM add-in uses.
using System.IO;
using System.Reflection;

namespace SolidWorks.Interop.swpublished
{
    public interface ISwAddin
    {
        bool ConnectToSW(object ThisSW, int Cookie);
        bool DisconnectFromSW();
    }
}

namespace SolidWorks.Interop.swconst
{
    public enum swBOMConfigurationAnchorType_e
    {
        swBOMConfigurationAnchor_BottomLeft = 3
    }
}

namespace SolidWorksTools
{
}

namespace SolidWorksTools.File
{
    public class BitmapHandler
    {
        /// <summary>
        /// Writes an embedded bitmap of the assembly to a temporary file and returns its path.
        /// </summary>
        public string CreateFileFromResourceBitmap(string resourceName, Assembly assembly)
        {
            string path = Path.Combine(Path.GetTempPath(), resourceName);
            using (Stream resource = assembly.GetManifestResourceStream(resourceName))
            using (Stream file = System.IO.File.Create(path))
            {
                resource.CopyTo(file);
            }
            return path;
        }
    }
}
