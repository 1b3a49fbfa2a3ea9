using System.Web;
using Dorlevel.Framework.Entity.Authorization2.Base;

namespace Dorlevel.Framework.Core.Security.Authorization2
{
    public static class NAuthorizer
    {
        private const string UserContextKey = "NAuthorizer.UserContext";

        /// <summary>
        /// Makes the user the one that authorization checks of this session run for.
        /// </summary>
        public static void SetUserContext(IUser user)
        {
            HttpContext.Current.Session[UserContextKey] = user;
        }
    }
}
