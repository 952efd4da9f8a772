// Replacement for the content server's library service: lists and creates the .idcl files of the
// library store folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CCServerProxies.Security;
using ContentCenter.Stubs;

namespace CCServerProxies.KnowledgeLibrary
{
    public static class KnowledgeLibraryServiceMethods
    {
        /// <summary>The store has a single partition.</summary>
        public const int CurrentPartitionId = 1;

        public static KnowledgeLibrary[] FindKnowledgeLibrariesByPartitionId(SecurityContext sc, int partitionId)
        {
            return LibraryStore.Files().Select(f => new KnowledgeLibrary(f)).ToArray();
        }

        public static KnowledgeLibrary AddKnowledgeLibrary(SecurityContext sc, string name, Guid guid, int partitionId)
        {
            string file = LibraryStore.PathOf(name);
            if (File.Exists(file))
                throw new ApplicationException(string.Format("The library {0} already exists.", name));

            Dictionary<string, string> record = new Dictionary<string, string>();
            record["Guid"] = guid.ToString();
            record["DisplayName"] = name;
            record["ReadOnly"] = bool.FalseString;
            record["Version"] = LibraryStore.CurrentVersion.ToString();
            record["Migrated"] = bool.TrueString;
            record["Standard"] = bool.FalseString;
            LibraryStore.Write(file, record);
            return new KnowledgeLibrary(file);
        }
    }
}
