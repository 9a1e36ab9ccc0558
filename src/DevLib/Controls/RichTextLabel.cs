using System.Windows.Forms;

namespace DevLib.Controls
{
    /// <summary>
    /// Formatted text shown as a label.
    /// </summary>
    public class RichTextLabel : RichTextBox
    {
        public RichTextLabel()
        {
            ReadOnly = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public bool SupportTransparentBackground { get; set; }
    }
}
