// Replacement for the content server's content service: reads and writes a library's properties
// in its .idcl record.
using System.Collections.Generic;
using System.IO;
using CCServerProxies.Security;
using ContentCenter.Stubs;

namespace CCServerProxies.Content
{
    public static class ContentServiceMethods
    {
        /// <summary>The properties of the library named name; null when there is none.</summary>
        public static LibraryInfo GetLibraryInfo(SecurityContext sc, string name)
        {
            string file = LibraryStore.PathOf(name);
            if (!File.Exists(file))
                return null;
            Dictionary<string, string> record = LibraryStore.Read(file);
            LibraryInfo info = new LibraryInfo();
            info.DisplayName = LibraryStore.Get(record, "DisplayName");
            info.ReadOnly = LibraryStore.Flag(record, "ReadOnly");
            return info;
        }

        public static void UpdateLibraryInfo(SecurityContext sc, string name, LibraryInfo info)
        {
            string file = LibraryStore.PathOf(name);
            Dictionary<string, string> record = LibraryStore.Read(file);
            record["DisplayName"] = info.DisplayName;
            record["ReadOnly"] = info.ReadOnly.ToString();
            LibraryStore.Write(file, record);
        }
    }
}
