/*
 * Marks a stored mail message as read when a request for it arrives, and answers with a one-byte
 * image/png body. MailRead decodes the incoming id, loads the message through a persister, sets
 * IsRead only when it is not already true, and commits. A static queue shared by all requests
 * holds ip and mail id pairs, kept at no more than 500 entries.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Utils;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.Framework.Web.Mvc.Models;
using Dorlevel.Framework.Web.View.Helpers;
using System;
using System.Collections.Generic;

using System.Web;
using System.Web.Mvc;

namespace Dorlevel.CRM.MailUtil.Controllers
{
    public class HomeController : Controller
    {
        public static Queue<QueueItem> IpList = new Queue<QueueItem>();

        public ActionResult MailRead(string mailId)
        {
            // mailId must parse as an Int32 or Convert throws; the decoded value is the key used
            // for the lookup.
            var mailid = CodeObfuscator.DecodeId(Convert.ToInt32(mailId));
            using (var p = new NPersister())
            {
                var mm = p.Get<MailMessageEntity>(mailid);
                // A missing or already read message leaves the record unchanged, though Commit
                // still runs.
                if (mm.Assigned() && !mm.IsRead.GetValueOrDefault())
                {
                    mm.IsRead = true;
                    mm.NoAutoStamp = true;
                    p.Update(mm);
                }
                p.Commit();
            }

            return new FileContentResult(new byte[1], "image/png");
        }

        public ActionResult ReadTest()
        {
            return View();
        }

        private void AddToQueue(string ip, string mailId)
        {
            // At 500 entries the oldest pair is removed first, so the count stays at 500.
            if (IpList.Count >= 500)
            {
                IpList.Dequeue();
                IpList.Enqueue(new QueueItem { Key = ip, Value = mailId });
            }
            else
            {
                IpList.Enqueue(new QueueItem { Key = ip, Value = mailId });
            }
        }

        private bool IsInList(string mailId, string ip)
        {
            foreach (var item in IpList)
            {
                if (item.Key == ip && item.Value == mailId)
                {
                    return true;
                }
            }
            return false;
        }
        public class QueueItem
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }

    }
}
