using System.Diagnostics;
using System.Drawing;
using Microsoft.Win32;

namespace Connectivity.Library.Common.Windows
{
    public static class RegistryUtils
    {
        private const string ConfigureFormKey = @"Software\Connectivity\Library\ConfigureLibraryForm";

        /// <summary>
        /// Starts the help viewer on the topic.
        /// </summary>
        public static void ShowHelpOfTheTopic(string topic)
        {
            ProcessStartInfo info = new ProcessStartInfo("hh.exe", topic);
            info.UseShellExecute = false;
            Process.Start(info);
        }

        /// <summary>
        /// Stores the configuration dialog's size under the current user's key.
        /// </summary>
        public static void SetConfigureFormSize(Size size)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ConfigureFormKey))
            {
                key.SetValue("Width", size.Width);
                key.SetValue("Height", size.Height);
            }
        }

        /// <summary>
        /// The size that SetConfigureFormSize stored; Size.Empty when there is none.
        /// </summary>
        public static Size GetConfigureFormSize()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ConfigureFormKey))
            {
                if (key == null)
                    return Size.Empty;
                return new Size((int)key.GetValue("Width", 0), (int)key.GetValue("Height", 0));
            }
        }
    }
}
