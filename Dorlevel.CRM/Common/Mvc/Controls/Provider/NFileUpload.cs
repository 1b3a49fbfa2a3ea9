using System;
using System.IO;
using System.Web;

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

        /// <summary>
        /// Keeps the posted file in the temporary folder as "{guid}_{name}" and gives that name.
        /// </summary>
        public static string Save(HttpPostedFile file)
        {
            string fileName = UniqueName(file);
            file.SaveAs(GetFilePath(fileName));
            return fileName;
        }

        /// <summary>
        /// The name "{guid}_{name}" under which a posted file is kept.
        /// </summary>
        public static string UniqueName(HttpPostedFile file)
        {
            return Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(file.FileName);
        }
    }
}
