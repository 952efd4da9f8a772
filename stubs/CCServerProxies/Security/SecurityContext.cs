// Stand-in for the content server client's security context: who is signed in, to which server,
// and how libraries are reached.
namespace CCServerProxies.Security
{
    public class SecurityContext
    {
        public enum AccessOptionEnum
        {
            DesktopContent,
            Server
        }

        public string RemoteHost { get; set; }

        public string UserName { get; set; }

        /// <summary>In desktop-content mode, the library folder.</summary>
        public string Ticket { get; set; }

        public bool UseRemoteContentCache { get; set; }

        public AccessOptionEnum AccessOption { get; set; }
    }
}
