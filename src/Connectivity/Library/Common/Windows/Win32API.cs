using System.IO;

namespace Connectivity.Library.Common.Windows
{
    public static class Win32API
    {
        /// <summary>
        /// Deletes the file or folder at path, throwing when it cannot, as the shell's delete
        /// operation does. There is no shell here, so System.IO does the work.
        /// </summary>
        public static void SHFileOperationDelete(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            else if (File.Exists(path))
                File.Delete(path);
            else
                throw new FileNotFoundException("Nothing to delete.", path);
        }
    }
}
