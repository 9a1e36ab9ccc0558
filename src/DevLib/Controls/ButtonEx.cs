using System.Drawing;
using System.Windows.Forms;

namespace DevLib.Controls
{
    /// <summary>
    /// A button with the designers' look settings.
    /// </summary>
    public class ButtonEx : Button
    {
        public double CornerRadius { get; set; }
        public Color FocusBorderColor { get; set; }
        public float FocusBorderThickness { get; set; }
        public int FocusOffset { get; set; }
        public bool ShowFocusOffset { get; set; }
    }
}
