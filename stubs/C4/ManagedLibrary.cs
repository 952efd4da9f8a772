// Replacement for the library core's library: the flags of a library's record in the store.
using ContentCenter.Stubs;

namespace C4
{
    public class ManagedLibrary
    {
        private readonly string m_file;

        internal ManagedLibrary(string file)
        {
            m_file = file;
        }

        public static bool GetIsStandard(string id)
        {
            return new ManagedLibrary(LibraryStore.FindById(id)).GetFlag("Standard");
        }

        public bool GetIsMigrated()
        {
            return GetFlag("Migrated");
        }

        private bool GetFlag(string key)
        {
            return m_file != null && LibraryStore.Flag(LibraryStore.Read(m_file), key);
        }
    }
}
