namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// The kinds of record that documents and notifications are attached to.
    /// </summary>
    public enum ObjectTypeEnum : byte
    {
        Announcement = 1,
        Complaints = 2,
        CKartOnay = 3,
        Event_Simple = 4,
        Etkinlik = 5
    }
}
