/*
 * Hosts a copy of a web application in its own ASP.NET application domain and sends it requests
 * without a network. Start builds a temporary folder from the named application files plus the
 * test output as bin, then creates the host there and returns a cross-domain proxy of T. Send
 * wraps each request in a worker request, runs it through HttpRuntime, blocks until the runtime
 * ends it, then copies the captured status, headers and body into a Reply. Cookies come in as one
 * header string, and the host keeps no state between requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Quataza.Tests
{
    /// <summary>
    /// A web application hosted by ASP.NET as the server hosts it: a copy of the application's folder (Global.asax,
    /// Web.config, views) whose bin holds the test's output, so hibernate.cfg.xml names the test database.
    /// Requests go through the whole pipeline: authentication, session, routes, controllers, views.
    /// </summary>
    public class WebHost : MarshalByRefObject
    {
        /// <summary>
        /// Hosts a copy of the files named of the application's folder (below the repository's root).
        /// </summary>
        public static T Start<T>(string application, params string[] names) where T : WebHost
        {
            var output = AppDomain.CurrentDomain.BaseDirectory;
            // The application folder is looked up five folders above the test's output folder.
            var source = Path.GetFullPath(Path.Combine(output, "../../../../..", application));
            // A fresh GUID gives each start its own folder, so repeated or parallel runs never
            // overwrite each other.
            var folder = Path.Combine(Path.GetTempPath(), application + "-" + Guid.NewGuid().ToString("N"));
            Copy(source, folder, names);
            // Every entry of the output folder goes into bin, so the hosted application loads the
            // test's assemblies and configuration files.
            Copy(output, Path.Combine(folder, "bin"), Directory.GetFileSystemEntries(output).Select(Path.GetFileName).ToArray());
            // The host lives in another application domain, so the returned object is a remoting
            // proxy; this is why WebHost derives from MarshalByRefObject.
            return (T)ApplicationHost.CreateApplicationHost(typeof(T), "/", folder);
        }

        private static void Copy(string from, string to, params string[] names)
        {
            // Folders are copied recursively and files overwritten; a name that exists neither as
            // folder nor as file makes File.Copy throw.
            Directory.CreateDirectory(to);
            foreach (var name in names)
            {
                var path = Path.Combine(from, name);
                if (Directory.Exists(path))
                    Copy(path, Path.Combine(to, name), Directory.GetFileSystemEntries(path).Select(Path.GetFileName).ToArray());
                else
                    File.Copy(path, Path.Combine(to, name), true);
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lease keeps the proxy alive for the whole test run instead of letting
            // remoting disconnect it after its default lease expires.
            return null;
        }

        /// <summary>
        /// Sends a request to the path (below the application, e.g. "Quataza/Account/LogOn") with the cookies,
        /// and a form body for a POST.
        /// </summary>
        public Reply Send(string method, string path, string form, string cookies)
        {
            return Send(method, path, form, cookies, null);
        }

        /// <summary>
        /// Sends a request whose body (form) has the content type given (a multipart form).
        /// </summary>
        public Reply Send(string method, string path, string form, string cookies, string contentType)
        {
            var request = new Request(method, path, form, cookies) { ContentType = contentType };
            HttpRuntime.ProcessRequest(request);
            // ProcessRequest can return before the pipeline has finished, so the call waits for
            // EndOfRequest to set the event.
            request.Finished.WaitOne();
            // The body is returned both as UTF-8 text and as raw bytes, for pages and for
            // downloads.
            return new Reply { Status = request.Status, Location = request.Location, ContentType = request.ReplyContentType, Body = Encoding.UTF8.GetString(request.Body.ToArray()), Bytes = request.Body.ToArray(), SetCookies = request.SetCookies.ToArray() };
        }

        /// <summary>
        /// Serializable lets a Reply be copied by value back into the caller's domain.
        /// </summary>
        [Serializable]
        public class Reply
        {
            public int Status;
            public string Location;
            public string ContentType;
            public string Body;
            public byte[] Bytes;
            public string[] SetCookies;
        }

        private class Request : SimpleWorkerRequest
        {
            private readonly string method;
            private readonly byte[] form;
            private readonly string cookies;

            public readonly ManualResetEvent Finished = new ManualResetEvent(false);
            public readonly MemoryStream Body = new MemoryStream();
            public readonly List<string> SetCookies = new List<string>();
            public int Status;
            public string Location;
            public string ContentType;
            public string ReplyContentType;

            /// <summary>
            /// The path is split at the first '?': "Quataza/Product/Detail?productId=502" gives the
            /// page "Quataza/Product/Detail" and the query "productId=502"; output goes to
            /// TextWriter.Null because the overrides below capture it.
            /// </summary>
            public Request(string method, string path, string form, string cookies)
                : base(path.Split('?')[0], path.Contains("?") ? path.Split('?')[1] : "", TextWriter.Null)
            {
                this.method = method;
                // A null form means no request body, and then no content headers are reported.
                this.form = form == null ? null : Encoding.UTF8.GetBytes(form);
                this.cookies = cookies;
            }

            public override void SendResponseFromMemory(byte[] data, int length)
            {
                Body.Write(data, 0, length);
            }

            public override void SendResponseFromFile(string filename, long offset, long length)
            {
                var data = File.ReadAllBytes(filename);
                // A negative length means the file from offset to its end.
                Body.Write(data, (int)offset, length < 0 ? data.Length - (int)offset : (int)length);
            }

            public override string GetHttpVerbName()
            {
                return method;
            }

            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderCookie)
                    return cookies;
                // Without a content type given, a form is sent as URL-encoded UTF-8, matching how
                // it was encoded.
                if (form != null && index == HeaderContentType)
                    return ContentType ?? "application/x-www-form-urlencoded; charset=utf-8";
                if (form != null && index == HeaderContentLength)
                    return form.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return form;
            }

            public override bool IsEntireEntityBodyIsPreloaded()
            {
                // The whole body is preloaded, so the runtime never asks to read more of it.
                return true;
            }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Status = statusCode;
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                if (index == HeaderLocation)
                    Location = value;
                else if (index == HeaderContentType)
                    ReplyContentType = value;
                else if (index == HeaderSetCookie)
                    SetCookies.Add(value);
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                // Set-Cookie is caught here as well as a known header, so cookies are kept
                // whichever way the runtime sends them.
                if (string.Equals(name, "Set-Cookie", StringComparison.OrdinalIgnoreCase))
                    SetCookies.Add(value);
            }

            public override void EndOfRequest()
            {
                Finished.Set();
            }
        }
    }
}
