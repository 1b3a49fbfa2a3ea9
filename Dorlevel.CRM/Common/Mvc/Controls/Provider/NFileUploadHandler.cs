using System.IO;
using System.Web;

namespace Dorlevel.Common.Mvc.Controls.Provider
{
    /// <summary>
    /// The server side of the upload control: a POST keeps the request's first file with
    /// NFileUpload and answers the name the form then sends; a GET of "?file=name" answers an
    /// uploaded image (the pictures of announcements and product groups link here).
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
                if (context.Request.Files.Count > 0 && context.Request.Files[0].ContentLength > 0)
                    context.Response.Write(NFileUpload.Save(context.Request.Files[0]));
                return;
            }

            string path = NFileUpload.GetFilePath(context.Request.QueryString["file"] ?? "");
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
