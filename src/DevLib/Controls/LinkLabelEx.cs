using System.Windows.Forms;
using DevLib.Service;

namespace DevLib.Controls
{
    /// <summary>
    /// A link label whose clicked link opens its URL: the link's data, else the linked text.
    /// </summary>
    public class LinkLabelEx : LinkLabel
    {
        public bool ShowTooltip { get; set; }
        public int TooltipDuration { get; set; }
        public bool SkipLaunchingUrl { get; set; }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            if (!SkipLaunchingUrl)
            {
                SystemService.ShowWebPage(e.Link.LinkData as string ?? Text.Substring(e.Link.Start, e.Link.Length));
            }
        }
    }
}
