/*
 * Button that draws a star glyph centred over its normal look. The glyph is drawn in IconColor, or
 * in MouseOverIconColor while the mouse is over the button and that color is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DevLib.Controls
{
    public enum IconChar
    {
        Star
    }

    /// <summary>
    /// A button that shows an icon glyph.
    /// </summary>
    public class IconButton : Button
    {
        /// <summary>
        /// Set by mouse enter and leave, and read only when painting.
        /// </summary>
        private bool _mouseOver;

        public IconChar Icon { get; set; }
        public Color IconColor { get; set; }
        /// <summary>
        /// Taken as pixels, not points, when the font is made.
        /// </summary>
        public int IconSize { get; set; } = 16;
        public Brush MouseOverIconBrush { get; set; }
        public Color MouseOverIconColor { get; set; }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            _mouseOver = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            _mouseOver = false;
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // An empty MouseOverIconColor falls back to IconColor, so hovering changes nothing
            // unless a hover color is set.
            Color color = _mouseOver && !MouseOverIconColor.IsEmpty ? MouseOverIconColor : IconColor;
            // The font is created and disposed on each paint.
            using (var font = new Font(FontFamily.GenericSansSerif, IconSize, GraphicsUnit.Pixel))
            {
                TextRenderer.DrawText(pevent.Graphics, "\u2605", font, ClientRectangle, color,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
