/*
 * Checks that requesting Home/MailRead with a mail's link id marks that mail read only once.
 * Whether or not a mail matches, the reply is a PNG image. Each test saves its own unread mail
 * through NPersister and sends the request to the application WebHost hosts. It then reloads the
 * row together with its PostgreSQL xmin, which changes whenever the row is written, to tell
 * whether the request updated it.
 */
using System;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Persister;
using Quataza.Tests;
using Xunit;

namespace MailUtil.Tests
{
    /// <summary>
    /// Home/MailRead, sent to the application as the server hosts it (its Global.asax and routes), on the
    /// PostgreSQL database of hibernate.cfg.xml.
    /// </summary>
    public class MailReadTests
    {
        /// <summary>
        /// The application starts on first use and is then shared by every test in the class.
        /// </summary>
        private static readonly Lazy<WebHost> application = new Lazy<WebHost>(() =>
            WebHost.Start<WebHost>("001_DorlevelCRMMailUtil", "Global.asax", "Web.config", "Views"));

        private static string LinkId(int mailId)
        {
            // The id goes into the link XORed with this constant and written in decimal.
            return (mailId ^ 0x2F3C5A1E).ToString();
        }

        private static MailMessageEntity StoreMail()
        {
            var mail = new MailMessageEntity { Header = "read-" + Guid.NewGuid(), RecepientMail = "party@example.com", IsRead = false };
            using (var persister = new NPersister())
            {
                persister.Save(mail);
                persister.Commit();
            }
            return mail;
        }

        private static Tuple<MailMessageEntity, string> Load(int id)
        {
            using (var persister = new NPersister())
            {
                // xmin is the row's version stamp in PostgreSQL; equal values before and after a
                // request mean the row was not written.
                var version = persister.CreateSQLQuery("select cast(xmin as text) from mail_message where id = :id")
                    .SetParameter("id", id).UniqueResult<string>();
                return Tuple.Create(persister.Get<MailMessageEntity>(id), version);
            }
        }

        private static void AssertImage(string linkId)
        {
            var reply = application.Value.Send("GET", "Home/MailRead?mailId=" + linkId, null, null);
            Assert.Equal(200, reply.Status);
            Assert.Equal("image/png", reply.ContentType);
            Assert.Single(reply.Bytes);
        }

        [Fact]
        public void MailReadMarksTheMailReadOnceKeepingItsStamps()
        {
            var mail = StoreMail();

            AssertImage(LinkId(mail.Id));
            var read = Load(mail.Id);
            Assert.True(read.Item1.IsRead);
            // The read flag is set without filling the update stamps.
            Assert.Null(read.Item1.UpdateDate);
            Assert.Null(read.Item1.UpdatedBy);

            // A read mail is not written again.
            AssertImage(LinkId(mail.Id));
            Assert.Equal(read.Item2, Load(mail.Id).Item2);
        }

        [Fact]
        public void UnknownMailIdChangesNothing()
        {
            var mail = StoreMail();
            var before = Load(mail.Id).Item2;

            // Adding 1000000 to a fresh id is taken to reach no stored mail. The reply is still
            // the image, and the stored mail keeps both its flag and its version.
            AssertImage(LinkId(mail.Id + 1000000));
            var after = Load(mail.Id);
            Assert.False(after.Item1.IsRead);
            Assert.Equal(before, after.Item2);
        }
    }
}
