using System.IO;
using System.Web;
using Dorlevel.CRM.Web.Configuration;

namespace Dorlevel.Common.Mvc.Controls.Provider
{
    /// <summary>
    /// The server side of the upload control. A POST keeps the request's first file with
    /// NFileUpload and answers the name that the form then sends; a POST with "?image=1" keeps it in
    /// the upload folder (CRMWebConfiguration.UploadedObjectsPath) instead, as the picture of a
    /// record, and a GET of "?file=name" answers such a picture.
    /// </summary>
    public class NFileUploadHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.HttpMethod == "POST")
            {
                context.Response.ContentType = "text/plain";
                if (context.Request.Files.Count == 0 || context.Request.Files[0].ContentLength == 0)
                    return;

                HttpPostedFile file = context.Request.Files[0];
                if (context.Request.QueryString["image"] == null)
                {
                    context.Response.Write(NFileUpload.Save(file));
                    return;
                }
                string fileName = NFileUpload.UniqueName(file);
                Directory.CreateDirectory(CRMWebConfiguration.UploadedObjectsPath);
                file.SaveAs(CRMWebConfiguration.UploadedObjectsPath + fileName);
                context.Response.Write(fileName);
                return;
            }

            string path = CRMWebConfiguration.UploadedObjectsPath + Path.GetFileName(context.Request.QueryString["file"] ?? "");
            string contentType = MimeMapping.GetMimeMapping(path);
            if (!contentType.StartsWith("image/") || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentType = contentType;
            context.Response.WriteFile(path);
        }
    }
}
