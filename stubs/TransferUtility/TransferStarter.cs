// Replacement for the library transfer utility: copies the library files of the transfer-source
// folder (setting CC_TRANSFER_SOURCE) into the library store, leaving libraries already there.
using System.IO;
using CCServerProxies.Security;
using ContentCenter.Stubs;

namespace TransferUtility
{
    public class TransferStarter
    {
        private static readonly TransferStarter s_instance = new TransferStarter();

        public static TransferStarter Instance
        {
            get { return s_instance; }
        }

        /// <param name="showOptions">The callers pass false; this replacement shows no dialog.</param>
        public void RunTransferCommand(bool showOptions, SecurityContext sc)
        {
            string source = LibraryStore.Setting("CC_TRANSFER_SOURCE");
            if (string.IsNullOrEmpty(source))
                return;
            foreach (string file in Directory.GetFiles(source, "*" + LibraryStore.Extension))
            {
                string target = Path.Combine(LibraryStore.Folder, Path.GetFileName(file));
                if (!File.Exists(target))
                    File.Copy(file, target);
            }
        }
    }
}
