/*
 * Drop-down that hosts one control at a given screen point, with no padding, so the content fills
 * it at the requested size.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DevLib.Controls
{
    public enum PopupResizeMode
    {
        None
    }

    /// <summary>
    /// A drop-down that hosts a control.
    /// </summary>
    public class PopupControl : ToolStripDropDown
    {
        public void Show(Control content, int x, int y, int width, int height, PopupResizeMode mode)
        {
            content.Size = new Size(width, height);
            Padding = Padding.Empty;
            // Clearing first means only the latest content is shown when Show is called again.
            Items.Clear();
            Items.Add(new ToolStripControlHost(content) { AutoSize = false, Size = content.Size, Margin = Padding.Empty, Padding = Padding.Empty });
            Show(new Point(x, y));
        }
    }
}
