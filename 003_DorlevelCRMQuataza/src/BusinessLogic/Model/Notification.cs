/*
 * Pairs a message text with its NotificationTypes value for display.
 */
namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    public class Notification
    {
        public string Message { get; set; }
        public NotificationTypes Type { get; set; }
    }
}
