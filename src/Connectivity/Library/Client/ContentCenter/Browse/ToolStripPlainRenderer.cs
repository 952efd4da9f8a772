using System.Windows.Forms;

namespace Connectivity.Library.Client.ContentCenter.Browse
{
    /// <summary>
    /// A system renderer that draws neither the tool strip border nor separators.
    /// </summary>
    public class ToolStripPlainRenderer : ToolStripSystemRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            //Do nothing, i.e. render no border
        }
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            //Do Nothing, thus rendering no separator
        }
    }
}
