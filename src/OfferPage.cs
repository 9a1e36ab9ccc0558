using System;
using System.Linq;
using System.Windows.Forms;
using DevLib.WizardFramework;
using DevLib.Service;
using DevLib.Exceptions;
using DevLib;
using DevLib.LanguageResource;
using DevLib.CustomControls;
using DevLib.Controls;
using Microsoft.Win32;

namespace WizardPages
{
    /// <summary>
    /// Wizard page that presents an optional software offer.
    /// </summary>
    public partial class OfferPage : BaseOfferPage
    {
        private Form form;

        /// <summary>
        /// Constructor
        /// </summary>
        public OfferPage()
            : this(null, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OfferPage(String pageName, IWizard wizard)
            : base(pageName, wizard)
        {
            InitializeComponent();

            this.ClientChanged += new Action<string>(this.OnClientChanged);
            this.PriceChanged += new Action<string>(this.OnPriceChanged);
        }

        /// <summary>
        /// Ensure offer acceptance is configured properly before moving on
        /// </summary>
        /// <returns></returns>
        public override bool BeforeGoingNextPage()
        {
            // An offer counts as accepted by default. It becomes false only on a skip or when an
            // accept control on the page is left unchecked.
            if (_offerData != null && this.AllowToShow)
            {
                // If no control decides acceptance, this default of true is kept.
                // CheckOfferAcceptance then returns null.
                _offerData.IsAccepted = true;

                if (_skip)
                {
                    _offerData.IsAccepted = false;
                }
                else
                {
                    // Result: null means no visible, enabled accept control was found. False means
                    // at least one was found but none was accepted. True means one was accepted.
                    bool? isAccepted = CheckOfferAcceptance();

                    if (isAccepted.HasValue)
                    {
                        _offerData.IsAccepted = isAccepted;
                    }
                }
            }
            else if (_offerData != null)
            {
                _offerData.IsAccepted = false;
            }

            return base.BeforeGoingNextPage();
        }

        /// <summary>
        /// Ensure the user has selected an accept options before moving on
        /// </summary>
        private bool CheckOptInLogic()
        {
            // A prompt is needed only when both radio buttons are shown and neither is checked.
            bool bothSelectorsMissing = Yes.Visible && No.Visible && !Yes.Checked && !No.Checked;

            // With btnYes visible, the selection prompt is shown until the offer is accepted.
            bool btnSelectorMissing = btnYes.Visible && _offerData.IsAccepted != true;

            if (bothSelectorsMissing || btnSelectorMissing)
            {
                return ShowSelectionMessage();
            }

            return true;
        }

        /// <summary>
        /// Optional messagebox indicating the user needs to make a selection. 
        /// Clicking "Yes" accepts the offer and clicking "No" skips the offer.
        /// Clicking "cancel" exits the wizard altogether.
        /// </summary>
        private bool ShowSelectionMessage()
        {
            // This dereferences _offerData below, so the offer data must be set before Next is
            // handled.
            var message = ResourceManager.FindStaticResourceAndReplace(LanguageResourcemanager.GetText("OptInPromptMessage"));

            var caption = ResourceManager.FindStaticResourceAndReplace(LanguageResourcemanager.GetText("OptInPromptHeader"));

            var result = MessageBox.Show(message.Replace("{OfferSoftwareName}", _offerData.RegistryName), caption,
                                         MessageBoxButtons.YesNoCancel);

            switch (result)
            {
                case DialogResult.Yes:
                    // If the Yes radio is hidden, answering Yes leaves the state as it is.
                    // BeforeGoingNextPage then falls back to the page's accept controls or the
                    // default of true.
                    if (Yes.Visible)
                    {
                        Yes.Checked = true;
                    }
                    break;

                case DialogResult.No:
                    // The flag is read by BeforeGoingNextPage to record the offer as declined.
                    _skip = true;
                    break;

                case DialogResult.Cancel:
                    // Returning false here blocks navigation. Any other answer, including a closed
                    // dialog result not listed, lets it proceed.
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns whether this particular screen includes control(s) that determine offer acceptance
        /// </summary>
        private bool? CheckOfferAcceptance()
        {
            bool? accept = null;

            foreach (Control c in this.pnlContent.Controls)
            {
                // Hidden or disabled controls never affect the decision.
                if (c.Visible && c.Enabled)
                {
                    IOfferAcceptableControl oac = c as IOfferAcceptableControl;

                    if (oac != null && oac.IsOfferAcceptControl)
                    {
                        accept = false;

                        // The first accepted control wins, so one checked control outweighs any
                        // number of unchecked ones.
                        if (oac.IsOfferAccepted)
                        {
                            return true;
                        }
                    }
                }
            }

            return accept;
        }

        /// <summary>
        /// Called when the event is fired by another page that indicates we should update the <paramref name="client"/>
        /// for this page.
        /// </summary>
        private void OnClientChanged(String client)
        {
            if (Yes.Visible)
            {
                // The placeholder is consumed on the first call. Later client changes find no
                // "{0}" and leave the text as it is.
                Yes.Text = Yes.Text.Replace("{0}", client);
            }
        }

        /// <summary>
        /// Notifies us that the price we picked up from the server has changed and to update the offer text if we have.
        /// </summary>
        /// <param name="price"></param>
        private void OnPriceChanged(String price)
        {
            // The same rule applies here. Only the first price replaces "[Price]" and later prices
            // have no effect.
            this.RichTextLine1.Rtf = this.RichTextLine1.Rtf.Replace("[Price]", price);
        }

        protected void OnCheckedChanged(object sender = null, EventArgs e = null)
        {
        }

        /// <summary>
        /// The click event handler for the "Skip" button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BtnSkip_Click(object sender, EventArgs e)
        {
            SkipOffer();
        }

        /// <summary>
        /// SkipLinkLabel LinkClicked event handler
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event parameter</param>
        private void SkipLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SkipOffer();
        }

        /// <summary>
        /// LicenseBox LinkClicked event handler - launches hyperlink when clicked
        /// </summary>
        /// <param name="sender">Object that sent the event</param>
        /// <param name="e">Event parameter</param>
        private void LicenseBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                SystemService.ShowWebPage(e.LinkText);
            }
            catch (Exception ex)
            {
                // A link that fails to open is reported rather than thrown, so the page stays
                // usable.
                EventService.BundleInstallError(ex, ErrorCode.UrlLaunchFailed, e.LinkText, true);
            }
        }

        /// <summary>
        /// OfferPage has the logic for determining acceptance by user so we should call this
        /// prior to any other events in order to ensure acceptance is configured properly.
        /// </summary>
        /// <returns></returns>
        public override bool OnbtnNextClick()
        {
            // The skip flag is cleared on each Next click so that an earlier "No" answer does not
            // carry over. ShowSelectionMessage may set it again below.
            _skip = false;

            if (!CheckOptInLogic())
            {
                return false;
            }

            return true;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            GoNextPage();
        }

        /// <summary>
        /// The click event handler for the "No" button; skips the offer.
        /// </summary>
        private void btnNo_Click(object sender, EventArgs e)
        {
            SkipOffer();
        }
    }
}
