// Stand-in for the host's user manager (Telerik.Security): sign-in is the host's, so the current
// user is the current principal.
using System.Threading;

namespace Telerik.Security
{
    public static class UserManager
    {
        public static string GetCurrentUserName()
        {
            return Thread.CurrentPrincipal == null ? null : Thread.CurrentPrincipal.Identity.Name;
        }
    }
}
