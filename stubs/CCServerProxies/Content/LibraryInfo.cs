// Replacement for the content server's library properties: the display name and read-only flag of
// a library's record in the store.
namespace CCServerProxies.Content
{
    public class LibraryInfo
    {
        public string DisplayName { get; set; }

        public bool ReadOnly { get; set; }
    }
}
