using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Library.Common.Windows
{
    public static class FontUtil
    {
        /// <summary>
        /// Gives the control the font; its child controls take it over unless they set their own.
        /// </summary>
        public static void SetControlFont(Control control, Font font)
        {
            control.Font = font;
        }
    }
}
