using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Dorlevel.Framework.Persister;

namespace Quataza.Tests
{
    /// <summary>
    /// The portal hosted by ASP.NET as the server hosts it: a copy of 003's application folder (Global.asax,
    /// Web.config, views) whose bin holds this test's output, so hibernate.cfg.xml names the test database.
    /// Requests go through the whole pipeline: forms authentication, session, routes, controllers, views.
    /// The database holds the ERP's tables of report-schema.sql and example-data.sql.
    /// </summary>
    public class Portal : MarshalByRefObject
    {
        private static readonly Lazy<Portal> current = new Lazy<Portal>(Start);

        public static Portal Current
        {
            get { return current.Value; }
        }

        private static Portal Start()
        {
            var output = AppDomain.CurrentDomain.BaseDirectory;
            var source = Path.GetFullPath(Path.Combine(output, "../../../../../003_DorlevelCRMQuataza"));
            var folder = Path.Combine(Path.GetTempPath(), "quataza-" + Guid.NewGuid().ToString("N"));
            Copy(source, folder, "Global.asax", "Web.config", "Views", "Scripts", "Content");
            Copy(output, Path.Combine(folder, "bin"), Directory.GetFileSystemEntries(output).Select(Path.GetFileName).ToArray());
            var portal = (Portal)ApplicationHost.CreateApplicationHost(typeof(Portal), "/", folder);
            portal.LoadExampleData();
            return portal;
        }

        private static void Copy(string from, string to, params string[] names)
        {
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
            return null;
        }

        private void LoadExampleData()
        {
            foreach (var file in new[] { "report-schema.sql", "example-data.sql" })
            {
                using (var persister = new NPersister())
                {
                    persister.CreateSQLQuery(File.ReadAllText(Path.Combine(HttpRuntime.BinDirectory, file))).ExecuteUpdate();
                    persister.Commit();
                }
            }
        }

        /// <summary>
        /// Sends a request to the path (below the application, e.g. "Quataza/Account/LogOn") with the cookies,
        /// and a form body for a POST.
        /// </summary>
        public Reply Send(string method, string path, string form, string cookies)
        {
            var request = new Request(method, path, form, cookies);
            HttpRuntime.ProcessRequest(request);
            request.Finished.WaitOne();
            return new Reply { Status = request.Status, Location = request.Location, Body = Encoding.UTF8.GetString(request.Body.ToArray()), SetCookies = request.SetCookies.ToArray() };
        }

        /// <summary>
        /// AccessConfigurator.CanAccess(group) for the user as a page asks it once the user has signed in.
        /// </summary>
        public bool CanAccess(string userName, string group)
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            var party = Dorlevel.CRM.DataAccess.PartyDAO.GetPartyByUserName(userName);
            Dorlevel.CRM.Lib.LogonDetail.Current.PartyId = party.PartyId;
            Dorlevel.CRM.Lib.LogonDetail.Current.IsAdmin = party.IsAdmin;
            return Dorlevel.CRM.Quataza.Configurator.AccessConfigurator.CanAccess(group);
        }

        /// <summary>
        /// The rows that a query on the test database answers, each as its columns.
        /// </summary>
        public List<object[]> Query(string sql)
        {
            using (var persister = new NPersister())
            {
                return persister.CreateSQLQuery(sql).List().Cast<object>().Select(row => row as object[] ?? new[] { row }).ToList();
            }
        }

        /// <summary>
        /// Has the card stand-in of the cc5 banks approve the sales that follow (true) or decline them again (false).
        /// </summary>
        public void ApproveCardPayments(bool approve)
        {
            ePayment.cc5payment.ApproveForTests = approve;
        }

        [Serializable]
        public class Reply
        {
            public int Status;
            public string Location;
            public string Body;
            public string[] SetCookies;
        }

        /// <summary>
        /// A browser: sends requests to the portal with the cookies that earlier replies set.
        /// </summary>
        public class Browser
        {
            private readonly Dictionary<string, string> cookies = new Dictionary<string, string>();

            public Reply Get(string path)
            {
                return Send("GET", path, null);
            }

            public Reply Post(string path, string form)
            {
                return Send("POST", path, form);
            }

            private Reply Send(string method, string path, string form)
            {
                var reply = Current.Send(method, path, form, string.Join("; ", cookies.Select(c => c.Key + "=" + c.Value)));
                foreach (var setCookie in reply.SetCookies)
                {
                    var pair = setCookie.Split(';')[0].Split(new[] { '=' }, 2);
                    if (setCookie.IndexOf("expires=", StringComparison.OrdinalIgnoreCase) >= 0 && pair[1].Length == 0)
                        cookies.Remove(pair[0]);
                    else
                        cookies[pair[0]] = pair[1];
                }
                return reply;
            }
        }

        /// <summary>
        /// An SMTP server on the account's address of example-data.sql (127.0.0.1:2525) that takes every mail, for the
        /// jobs that fail when no mail server answers. Where another server already listens there, that one answers.
        /// </summary>
        public static class MailServer
        {
            private static TcpListener listener;

            public static void Start()
            {
                lock (typeof(MailServer))
                {
                    if (listener != null)
                        return;
                    listener = new TcpListener(IPAddress.Loopback, 2525);
                    try
                    {
                        listener.Start();
                    }
                    catch (SocketException)
                    {
                        return;
                    }
                    new Thread(Serve) { IsBackground = true }.Start();
                }
            }

            private static void Serve()
            {
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                        writer.WriteLine("220 localhost");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            var command = line.Length < 4 ? line.ToUpperInvariant() : line.Substring(0, 4).ToUpperInvariant();
                            if (command == "QUIT")
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            if (command == "DATA")
                            {
                                writer.WriteLine("354 end with a dot");
                                while ((line = reader.ReadLine()) != null && line != ".")
                                {
                                }
                            }
                            writer.WriteLine("250 OK");
                        }
                    }
                }
            }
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

            public Request(string method, string path, string form, string cookies)
                : base(path.Split('?')[0], path.Contains("?") ? path.Split('?')[1] : "", TextWriter.Null)
            {
                this.method = method;
                this.form = form == null ? null : Encoding.UTF8.GetBytes(form);
                this.cookies = cookies;
            }

            public override void SendResponseFromMemory(byte[] data, int length)
            {
                Body.Write(data, 0, length);
            }

            public override string GetHttpVerbName()
            {
                return method;
            }

            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderCookie)
                    return cookies;
                if (form != null && index == HeaderContentType)
                    return "application/x-www-form-urlencoded; charset=utf-8";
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
                else if (index == HeaderSetCookie)
                    SetCookies.Add(value);
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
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
