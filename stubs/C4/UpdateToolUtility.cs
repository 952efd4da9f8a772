// Replacement for the library update tool: its wizard brings every library of the store that is
// older than the current version up to it.
using System.Collections.Generic;
using ContentCenter.Stubs;

namespace C4
{
    public class UpdateToolUtility
    {
        private bool m_changed;

        public void CreateInstance()
        {
            // The tool runs in this process; there is nothing to start.
        }

        public void OnBeginCommand()
        {
            // The host's busy indicator is not shown here.
        }

        public void ShowWizard()
        {
            foreach (string file in LibraryStore.Files())
            {
                Dictionary<string, string> record = LibraryStore.Read(file);
                if (LibraryStore.NeedsUpdate(record))
                {
                    record["Version"] = LibraryStore.CurrentVersion.ToString();
                    record["Migrated"] = bool.TrueString;
                    LibraryStore.Write(file, record);
                    m_changed = true;
                }
            }
        }

        public void OnEndCommand()
        {
        }

        public void GetNeedRefreshCache(ref bool needRefresh)
        {
            needRefresh = m_changed;
        }
    }
}
