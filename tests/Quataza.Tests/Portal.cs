using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using Dorlevel.Framework.Persister;

namespace Quataza.Tests
{
    /// <summary>
    /// The portal hosted by ASP.NET as the server hosts it (WebHost), on the test database, which holds
    /// example-data.sql.
    /// </summary>
    public class Portal : WebHost
    {
        private static readonly Lazy<Portal> current = new Lazy<Portal>(Start);

        public static Portal Current
        {
            get { return current.Value; }
        }

        private static Portal Start()
        {
            var portal = Start<Portal>("003_DorlevelCRMQuataza", "Global.asax", "Web.config", "App_Code", "Views", "Scripts", "Content", "Files", "App_Data");
            portal.LoadExampleData();
            return portal;
        }

        private void LoadExampleData()
        {
            using (var persister = new NPersister())
            {
                // The ERP's report tables, as a script of its own: it may hold ':', which NHibernate reads as a
                // parameter.
                var schema = persister.CreateDbDataAdapter();
                schema.SelectCommand.CommandText = File.ReadAllText(Path.Combine(HttpRuntime.BinDirectory, "report-schema.sql"));
                schema.LoadTable();
                persister.CreateSQLQuery(File.ReadAllText(Path.Combine(HttpRuntime.BinDirectory, "example-data.sql"))).ExecuteUpdate();
                persister.Commit();
            }
        }

        /// <summary>
        /// Runs the code in the portal's application, in a request of the user (signed in as the sign-in
        /// page would: party, administrator or not, account and node), and answers its result.
        /// </summary>
        public object Run(string userName, Func<object> code)
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("test",
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            var party = Dorlevel.CRM.DataAccess.PartyDAO.GetPartyByUserName(userName);
            var logon = Dorlevel.CRM.Lib.LogonDetail.Current;
            logon.PartyId = party.PartyId;
            logon.IsAdmin = party.IsAdmin;
            logon.AccountId = party.AccountId.GetValueOrDefault();
            logon.NodeId = party.NodeId.GetValueOrDefault();
            logon.Node = party.Node;
            return code();
        }

        /// <summary>
        /// Runs the SQL statement (values as parameters p0, p1, ...) on the portal's database.
        /// </summary>
        public void Execute(string sql, params object[] values)
        {
            using (var persister = new NPersister())
            {
                Query(persister, sql, values).ExecuteUpdate();
                persister.Commit();
            }
        }

        private static NHibernate.ISQLQuery Query(NPersister persister, string sql, object[] values)
        {
            var query = persister.CreateSQLQuery(sql);
            for (int i = 0; i < values.Length; i++)
                query.SetParameter("p" + i, values[i]);
            return query;
        }

        /// <summary>
        /// The SMTP port of the example account (ACCOUNTID 1), where the pages send their mails.
        /// </summary>
        public int SmtpPort()
        {
            using (var persister = new NPersister())
            {
                return Convert.ToInt32(persister.CreateSQLQuery("select SMTPPORT from ACCOUNT where ACCOUNTID = 1").UniqueResult());
            }
        }

        /// <summary>
        /// The rows that the SQL (values as parameters p0, p1, ...) reads from the portal's database, each
        /// value as text ("" for null).
        /// </summary>
        public string[][] Rows(string sql, params object[] values)
        {
            using (var persister = new NPersister())
            {
                return Query(persister, sql, values).List().Cast<object>()
                    .Select(row => (row as object[] ?? new[] { row }).Select(v => v == null ? "" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray())
                    .ToArray();
            }
        }

        /// <summary>
        /// The anti-forgery token of a page's form, as a form value: the user's own token for a delete form.
        /// </summary>
        public static string Token(string page)
        {
            return "__RequestVerificationToken=" + Uri.EscapeDataString(System.Text.RegularExpressions.Regex.Match(page,
                "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value);
        }

        /// <summary>
        /// Puts a file where the pages' upload control leaves what a user chose (NFileUpload), as if it had been
        /// uploaded under that name.
        /// </summary>
        public void Upload(string fileName, byte[] content)
        {
            var path = Dorlevel.Common.Mvc.Controls.Provider.NFileUpload.GetFilePath(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, content);
        }

        /// <summary>
        /// AccessConfigurator.CanAccess(group) for the user as a page asks it once the user has signed in.
        /// </summary>
        public bool CanAccess(string userName, string group)
        {
            return (bool)Run(userName, () => Dorlevel.CRM.Quataza.Configurator.AccessConfigurator.CanAccess(group));
        }

        /// <summary>
        /// Has the card stand-in of the cc5 banks approve the sales that follow (true) or decline them again (false).
        /// </summary>
        public void ApproveCardPayments(bool approve)
        {
            ePayment.cc5payment.ApproveForTests = approve;
        }

        /// <summary>
        /// A browser: sends requests to the portal with the cookies that earlier replies set.
        /// </summary>
        public class Browser
        {
            private readonly Dictionary<string, string> cookies = new Dictionary<string, string>();

            public Reply Get(string path)
            {
                return Send("GET", path, null, null);
            }

            public Reply Post(string path, string form)
            {
                return Send("POST", path, form, null);
            }

            /// <summary>
            /// Posts a multipart form with the fields and one file (a text) under the input name "file".
            /// </summary>
            public Reply PostFile(string path, IDictionary<string, string> fields, string fileName, string fileText)
            {
                const string boundary = "----quataza-test";
                var body = new StringBuilder();
                foreach (var field in fields)
                    body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field.Key + "\"\r\n\r\n" + field.Value + "\r\n");
                body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\nContent-Type: text/plain\r\n\r\n" + fileText + "\r\n");
                body.Append("--" + boundary + "--\r\n");
                return Send("POST", path, body.ToString(), "multipart/form-data; boundary=" + boundary);
            }

            private Reply Send(string method, string path, string form, string contentType)
            {
                var reply = Current.Send(method, path, form, string.Join("; ", cookies.Select(c => c.Key + "=" + c.Value)), contentType);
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
    }
}
