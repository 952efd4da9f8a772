// Replacement for the library core's entry point: answers from the library store folder.
using System.IO;
using ContentCenter.Stubs;

namespace C4
{
    public class ManagedCentrum
    {
        /// <summary>False when the store's folder is not there.</summary>
        public bool Refresh()
        {
            return Directory.Exists(LibraryStore.Folder);
        }

        public ManagedLibraryConfig GetLibraryConfig()
        {
            return new ManagedLibraryConfig();
        }

        public ManagedLibraryConfig GetLibraryConfigInherited()
        {
            return new ManagedLibraryConfig();
        }

        public string GetServerName()
        {
            return LibraryStore.ServerHost;
        }

        /// <summary>1 when the library's version is older than the current one, else 0.</summary>
        public int LibraryNeedsUpdate(string id)
        {
            string file = LibraryStore.FindById(id);
            return file != null && LibraryStore.NeedsUpdate(LibraryStore.Read(file)) ? 1 : 0;
        }

        public ManagedLibrary GetLibrary(string id)
        {
            return new ManagedLibrary(LibraryStore.FindById(id));
        }
    }
}
