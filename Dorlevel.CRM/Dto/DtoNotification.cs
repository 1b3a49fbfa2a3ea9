namespace Dorlevel.CRM.Dto
{
    public enum DtoNotificationType
    {
        Success,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// A message for the user about a posted object.
    /// </summary>
    public class DtoNotification
    {
        public string Message { get; set; }
        public DtoNotificationType Type { get; set; }
    }
}
