using System;
using System.IO;
using System.Web;
using Dorlevel.CRM.Web.Configuration;

namespace Dorlevel.Common.Mvc.Controls.Provider
{
    /// <summary>
    /// The files that the pages' upload control has put in the upload folder
    /// (CRMWebConfiguration.UploadedObjectsPath), known by their file names until the action that
    /// receives the form moves them.
    /// </summary>
    public static class NFileUpload
    {
        public static string GetFilePath(string fileName)
        {
            return Path.Combine(CRMWebConfiguration.UploadedObjectsPath, Path.GetFileName(fileName));
        }

        public static void Delete(string fileName)
        {
            File.Delete(GetFilePath(fileName));
        }

        /// <summary>
        /// Keeps the posted file in the upload folder as "{guid}_{name}" and gives that name.
        /// </summary>
        public static string Save(HttpPostedFile file)
        {
            string fileName = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(file.FileName);
            Directory.CreateDirectory(CRMWebConfiguration.UploadedObjectsPath);
            file.SaveAs(GetFilePath(fileName));
            return fileName;
        }
    }
}
