/*
 * Picture box that opens its Link through SystemService when clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevLib.Service;

namespace DevLib.Controls
{
    /// <summary>
    /// A banner picture; a click opens its Link.
    /// </summary>
    public class BannerEx : PictureBox
    {
        public Color BorderColor { get; set; }
        public string CampaignId { get; set; }
        public string Icon { get; set; }
        public string Link { get; set; }
        public string TemplateName { get; set; }

        protected override void OnClick(EventArgs e)
        {
            // The base click runs first, so Click handlers see the event before the page opens. A
            // null or empty Link opens nothing.
            base.OnClick(e);
            if (!string.IsNullOrEmpty(Link))
            {
                SystemService.ShowWebPage(Link);
            }
        }
    }
}
