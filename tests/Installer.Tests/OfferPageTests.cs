/*
 * Tests how an offer page records the single offer's IsAccepted flag in BundleConfig.Current. The
 * flag comes from the page's accept-type controls, its Skip button and its opt-in prompt. Each
 * test builds a one-page config whose Controls object sets Visible, Enabled, Checked or Text by
 * control name, clicks through with Ui, then reads the flag. Since the page is the only one, Next
 * closes the wizard, and the flag read afterwards is the one stored on leaving.
 */
using System.Windows.Forms;
using DevLib.Controls;
using DevLib.Model.BundleConfig;
using DevLib.WizardFramework;
using Xunit;

namespace Installer.Tests
{
    public class OfferPageTests
    {
        private static bool? Accepted
        {
            // BundleConfig.Current is replaced by each Ui.Start, so this reads the newest wizard's
            // offer. It is null while the page has recorded nothing.
            get { return BundleConfig.Current.Offers[0].IsAccepted; }
        }

        private static Wizard Start(string controls)
        {
            // The offer's Price fills the [Price] placeholder in page text. '$1.99' turns 'Demo
            // Cleaner for [Price]' into 'Demo Cleaner for $1.99'.
            return Ui.Start("{'Offers': [{'OfferId': 'o1', 'RegistryName': 'Demo Cleaner', 'PageName': 'Offer1', 'Price': '$1.99'}], " +
                            "'Pages': [{'Type': 'OfferPage', 'Name': 'Offer1', 'Controls': {" + controls + "}}]}");
        }

        private static void Next(Wizard wizard)
        {
            Ui.Click(wizard.CurrentPage, "btnNext");
            // With one page, Next finishes the wizard, so the window must close.
            Assert.True(Ui.Closed(wizard));
        }

        [Fact]
        public void Next_records_the_offer_accepted_or_declined_from_the_accept_box()
        {
            var wizard = Start("'Accept': {'Visible': true}, 'RichTextLine1': {'Text': 'Demo Cleaner for [Price]', 'Visible': true}");
            Assert.Contains("Demo Cleaner for $1.99", Ui.Find<RichTextLabel>(wizard.CurrentPage, "RichTextLine1").Text);
            Next(wizard);
            Assert.True(Accepted);

            // A second wizard with the box unticked; Accepted now refers to its config.
            Next(Start("'Accept': {'Visible': true, 'Checked': false}"));
            Assert.False(Accepted);
        }

        [Fact]
        public void A_hidden_or_disabled_accept_control_does_not_count()
        {
            // Accept is left hidden, so its unticked state is ignored and the offer counts as
            // accepted.
            Next(Start("'Accept': {'Checked': false}"));
            Assert.True(Accepted);

            // Visible but disabled is ignored the same way.
            Next(Start("'Accept': {'Visible': true, 'Enabled': false, 'Checked': false}"));
            Assert.True(Accepted);
        }

        [Fact]
        public void One_ticked_accept_control_outweighs_unticked_ones()
        {
            // Yes keeps its default tick, which is enough for acceptance even though Accept is
            // unticked.
            Next(Start("'Accept': {'Visible': true, 'Checked': false}, 'Yes': {'Visible': true}"));
            Assert.True(Accepted);
        }

        [Fact]
        public void Skip_declines_the_offer_and_moves_on()
        {
            var wizard = Start("'Accept': {'Visible': true}, 'btnSkip': {'Visible': true}");
            Ui.Click(wizard.CurrentPage, "btnSkip");
            Assert.True(Ui.Closed(wizard));
            Assert.False(Accepted);
        }

        [Fact]
        public void The_opt_in_prompt_keeps_the_page_on_Cancel_and_accepts_on_Yes()
        {
            // Yes is unticked and No is visible, so no accept control is ticked and Next raises
            // the opt-in prompt.
            var wizard = Start("'Yes': {'Visible': true, 'Checked': false}, 'No': {'Visible': true}");
            var page = wizard.CurrentPage;
            Ui.Answer(DialogResult.Cancel);
            Ui.Click(page, "btnNext");
            Assert.Same(page, wizard.CurrentPage);
            // Cancelling the prompt leaves the page in place and records nothing.
            Assert.Null(Accepted);

            Ui.Answer(DialogResult.Yes);
            Next(wizard);
            Assert.True(Accepted);
        }

        [Fact]
        public void An_offer_accepted_with_the_Yes_button_is_not_prompted_for_again_after_Back()
        {
            // Offer1 uses btnYes and btnNo buttons rather than checkboxes, and Offer2 follows so
            // Back has somewhere to return from.
            var wizard = Ui.Start("{'Offers': [{'OfferId': 'o1', 'RegistryName': 'Demo Cleaner', 'PageName': 'Offer1'}, {'OfferId': 'o2', 'PageName': 'Offer2'}], " +
                                  "'Pages': [{'Type': 'OfferPage', 'Name': 'Offer1', 'Controls': {'btnYes': {'Visible': true}, 'btnNo': {'Visible': true}}}, {'Type': 'OfferPage', 'Name': 'Offer2'}]}");
            Ui.Click(wizard.CurrentPage, "btnYes");
            Ui.Click(wizard.CurrentPage, "btnPrevious");
            // Armed to answer No if a prompt appears; the flag staying true shows no prompt
            // changed it.
            var answer = Ui.Answer(DialogResult.No);
            Ui.Click(wizard.CurrentPage, "btnNext");
            // Stopped so the timer cannot answer a later message box.
            answer.Stop();
            Assert.Equal("Offer2", wizard.CurrentPage.PageName);
            Assert.True(Accepted);
            wizard.Close();
        }
    }
}
