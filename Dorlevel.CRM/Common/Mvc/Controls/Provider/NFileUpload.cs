using System.IO;

namespace Dorlevel.Common.Mvc.Controls.Provider
{
    /// <summary>
    /// The files that the pages' upload control has put in the temporary folder, known by their
    /// file names until the action that receives the form moves them.
    /// </summary>
    public static class NFileUpload
    {
        public static string GetFilePath(string fileName)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetFileName(fileName));
        }

        public static void Delete(string fileName)
        {
            File.Delete(GetFilePath(fileName));
        }
    }
}
