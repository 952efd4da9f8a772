/*
 * Every getter builds a new Bitmap on each read, so no two reads share an image and each caller
 * holds its own. The toolbar images are 24×24 pixels and the status images for the library list
 * are 16×16.
 */
using System.Drawing;

namespace Connectivity.Library.Client.ContentCenter.Properties
{
    /// <summary>
    /// The images of the configuration dialog's toolbar and of its library list's status column.
    /// All are blank placeholders.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// A new 24×24 bitmap is created on each read. Nothing caches it.
        /// </summary>
        internal static Bitmap UpdateTool { get { return new Bitmap(24, 24); } }
        internal static Bitmap AddLibrary { get { return new Bitmap(24, 24); } }
        internal static Bitmap DeleteLibrary { get { return new Bitmap(24, 24); } }
        internal static Bitmap TransferLibraries { get { return new Bitmap(24, 24); } }
        internal static Bitmap LibraryProperties { get { return new Bitmap(24, 24); } }

        /// <summary>
        /// The six status images are all 16×16, the size the list's status column draws.
        /// </summary>
        internal static Bitmap LibReadOnly { get { return new Bitmap(16, 16); } }
        internal static Bitmap LibReadWrite { get { return new Bitmap(16, 16); } }
        internal static Bitmap LibReadOnlyMigrate { get { return new Bitmap(16, 16); } }
        internal static Bitmap LibReadWriteMigrate { get { return new Bitmap(16, 16); } }
        internal static Bitmap LibReadOnlySync { get { return new Bitmap(16, 16); } }
        internal static Bitmap LibReadWriteSync { get { return new Bitmap(16, 16); } }
    }
}
