namespace Dorlevel.CRM.DataAccess
{
    public delegate string GettingNtfServiceAddressHandler();

    public static class NotificationDAO
    {
        /// <summary>
        /// Asked for the notification service's address; the host program answers it.
        /// </summary>
        public static event GettingNtfServiceAddressHandler OnGettingNtfServiceAddress;

        /// <summary>
        /// The notification service's address as the host program gives it, or null where no
        /// handler answers.
        /// </summary>
        public static string NtfServiceAddress
        {
            get
            {
                var handler = OnGettingNtfServiceAddress;
                return handler != null ? handler() : null;
            }
        }
    }
}
