// Stand-in for the host CAD application's object, which is not rebuilt here: only what the dialog
// calls. CIP waypoints are written to standard output when the setting CC_CIP_ENABLED is 1.
using System;
using ContentCenter.Stubs;

namespace Inventor
{
    public class Application
    {
        private readonly ContentCenter m_contentCenter = new ContentCenter();

        public bool IsCIPEnabled
        {
            get { return LibraryStore.Setting("CC_CIP_ENABLED") == "1"; }
        }

        public ContentCenter ContentCenter
        {
            get { return m_contentCenter; }
        }

        public void WriteCIPWaypoint(string waypoint)
        {
            Console.WriteLine("CIP waypoint: " + waypoint);
        }
    }

    public class ContentCenter
    {
        /// <summary>The host keeps no library cache here, so there is nothing to refresh.</summary>
        public void Refresh(bool flag)
        {
        }
    }
}
