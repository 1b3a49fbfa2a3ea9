namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    /// <summary>
    /// Success is listed first, so it is value 0 and the default Type of a new Notification.
    /// </summary>
    public enum NotificationTypes
    {
        Success,
        Info,
        Warning,
        Error
    }
    public class Notification
    {
        public string Message { get; set; }
        public NotificationTypes Type { get; set; }
    }
}
