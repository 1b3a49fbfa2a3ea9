namespace Dorlevel.CRM.Constants
{
    /// <summary>
    /// Kinds of announcement; the announcement's Type holds the number.
    /// </summary>
    public enum AnnouncementTypeEnum
    {
        Announcement = 0,
        LastMinute = 1
    }
}
