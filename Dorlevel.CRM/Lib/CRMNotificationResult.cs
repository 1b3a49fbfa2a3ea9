namespace Dorlevel.CRM.Lib
{
    /// <summary>
    /// Whether a notification (a mail) went out.
    /// </summary>
    public class CRMNotificationResult
    {
        public bool Success { get; set; }
    }
}
