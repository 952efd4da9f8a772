// Replacement for the content server's library record: one .idcl file of the library store.
using System;
using System.Collections.Generic;
using System.IO;
using ContentCenter.Stubs;

namespace CCServerProxies.KnowledgeLibrary
{
    public class KnowledgeLibrary
    {
        internal KnowledgeLibrary(string file)
        {
            Dictionary<string, string> record = LibraryStore.Read(file);
            Name = Path.GetFileNameWithoutExtension(file);
            LibraryGuid = new Guid(LibraryStore.Get(record, "Guid"));
            FullPath = file;
            DbSize = (ulong)new FileInfo(file).Length;
            CreateDate = File.GetCreationTime(file);
            DbVersion = LibraryStore.Get(record, "Version");
        }

        public string Name { get; private set; }

        public Guid LibraryGuid { get; private set; }

        public string FullPath { get; private set; }

        public ulong DbSize { get; private set; }

        public DateTime CreateDate { get; private set; }

        public string DbVersion { get; private set; }
    }
}
