/*
 * Named severity levels, Success through Error, numbered upward from zero.
 */
namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    public enum NotificationTypes
    {
        Success = 0,
        Info,
        Warning,
        Error
    }
}
