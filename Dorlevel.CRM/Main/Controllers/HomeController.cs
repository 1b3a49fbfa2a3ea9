/*
 * Writes and dismisses SystemNotificationEntity rows. Each method opens its own NPersister and
 * commits it before the using block disposes it. Adding saves one row per call, and dismissing
 * runs one bulk update over every matching row.
 */
using System;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.Main.Controllers
{
    /// <summary>
    /// The base CRM's home page controller: the system notifications that activities set for a party.
    /// </summary>
    public class HomeController : CRMController
    {
        public void AddNewSystemNotification(string title, string url, int beforeMinutes, DateTime notificationDate,
            int accountId, int partyId, ObjectTypeEnum objectType, int objectId)
        {
            using (var persister = new NPersister())
            {
                // IsDismissed keeps its default false and Code is not set. Calling twice with the
                // same arguments stores two rows, since nothing looks for an existing one.
                persister.Save(new SystemNotificationEntity
                {
                    Title = title,
                    Url = url,
                    BeforeMinutes = beforeMinutes,
                    NotificationDate = notificationDate,
                    AccountId = accountId,
                    PartyId = partyId,
                    ObjectTypeByte = (byte)objectType,
                    ObjectId = objectId
                });
                persister.Commit();
            }
        }

        /// <summary>
        /// Dismisses the party's open notifications of the record.
        /// </summary>
        public void DismissNotificationForObject(ObjectTypeEnum objectType, int objectId, int partyId)
        {
            using (var persister = new NPersister())
            {
                // Matches type, record and party together, so other parties' notifications for the
                // same record stay open. Rows that are already dismissed are set again.
                persister.CreateQuery("update SystemNotificationEntity set IsDismissed = true where ObjectTypeByte = :type and ObjectId = :id and PartyId = :party")
                    .SetParameter("type", (byte)objectType)
                    .SetParameter("id", objectId)
                    .SetParameter("party", partyId)
                    .ExecuteUpdate();
                persister.Commit();
            }
        }
    }
}
