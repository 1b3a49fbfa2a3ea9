using System;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A reminder shown to a party from NotificationDate on, for a record (ObjectTypeByte holds an
    /// ObjectTypeEnum, ObjectId the record's id) until it is dismissed.
    /// </summary>
    public class SystemNotificationEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int AccountId { get; set; }
        public virtual int PartyId { get; set; }
        public virtual string Title { get; set; }
        public virtual string Url { get; set; }
        public virtual int BeforeMinutes { get; set; }
        public virtual DateTime NotificationDate { get; set; }
        public virtual byte ObjectTypeByte { get; set; }
        public virtual int ObjectId { get; set; }
        public virtual bool IsDismissed { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
