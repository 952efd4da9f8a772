using System.Drawing;

namespace Connectivity.Library.Common.ContentCenter.Objects
{
    /// <summary>
    /// Holds the host's application object, which the host hands in through Activate.
    /// </summary>
    public static class InvAppWrapper
    {
        private static Inventor.Application s_application;

        public static void Activate(object app)
        {
            s_application = app as Inventor.Application;
        }

        public static Inventor.Application Application
        {
            get { return s_application; }
        }

        /// <summary>
        /// The font of the user interface.
        /// </summary>
        public static Font CurrentFont
        {
            get { return SystemFonts.MessageBoxFont; }
        }
    }
}
