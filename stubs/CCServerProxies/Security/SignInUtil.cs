// Stand-in for the sign-in service: it signs nobody in. The security context comes from the
// settings that point at this machine: CC_LIBRARY_STORE (the library folder; without it there is
// no context), CC_ACCESS_OPTION (DesktopContent, the default, or Server) and CC_SERVER_HOST.
using System;
using ContentCenter.Stubs;

namespace CCServerProxies.Security
{
    public class SignInUtil
    {
        public SecurityContext GetAnonymousSecurityContext()
        {
            return GetSecurityContext();
        }

        public SecurityContext GetSecurityContext()
        {
            string folder = LibraryStore.Folder;
            if (string.IsNullOrEmpty(folder))
                return null;

            SecurityContext sc = new SecurityContext();
            sc.AccessOption = LibraryStore.Setting("CC_ACCESS_OPTION") == "Server"
                ? SecurityContext.AccessOptionEnum.Server
                : SecurityContext.AccessOptionEnum.DesktopContent;
            sc.Ticket = folder;
            sc.RemoteHost = LibraryStore.ServerHost;
            sc.UserName = Environment.UserName;
            sc.UseRemoteContentCache = true;
            return sc;
        }

        public bool IsSignedIn()
        {
            return GetSecurityContext() != null;
        }
    }
}
