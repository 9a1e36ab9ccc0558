/*
 * Tests page order and the pre-flight page. WizardTests checks Next, Back and Cancel and resource
 * substitution in control text. PreFlightTests builds a config with a CarrierService section whose
 * URL and installed path decide what the pre-flight page shows. An unreachable URL gives a Retry
 * message that holds the page until the server answers. An existing file gives an
 * already-installed message with only Finish left.
 */
using System.Windows.Forms;
using WizardPages;
using Xunit;

namespace Installer.Tests
{
    public class WizardTests
    {
        /// <summary>
        /// Lists offers for Offer1 and Offer3 only, so a page named Offer2 has no offer behind it.
        /// </summary>
        private const string Offers = "'Offers': [{'OfferId': 'o1', 'PageName': 'Offer1'}, {'OfferId': 'o3', 'PageName': 'Offer3'}]";

        [Fact]
        public void Shows_the_pages_in_order_and_passes_over_one_that_may_not_show()
        {
            // {Resource ProductName} in Header1's text is replaced from the Resources section,
            // giving "Demo Setup".
            var wizard = Ui.Start("{'Resources': {'ProductName': 'Demo'}, " + Offers + ", 'Pages': [" +
                                  "{'Type': 'OfferPage', 'Name': 'Offer1', 'Controls': {'Header1': {'Text': '{Resource ProductName} Setup'}}}," +
                                  "{'Type': 'OfferPage', 'Name': 'Offer2'}, {'Type': 'OfferPage', 'Name': 'Offer3'}]}");
            var first = wizard.CurrentPage;
            Assert.Equal("Offer1", first.PageName);
            Assert.Equal("Demo Setup", Ui.Find<Label>(first, "Header1").Text);

            Ui.Click(first, "btnNext");
            // Next from Offer1 passes over Offer2, which has no matching offer, and lands on
            // Offer3.
            Assert.Equal("Offer3", wizard.CurrentPage.PageName);
            Ui.Click(wizard.CurrentPage, "btnPrevious");
            // Back returns to the very same page instance, not a rebuilt one.
            Assert.Same(first, wizard.CurrentPage);

            Ui.Click(first, "btnNext");
            Ui.Click(wizard.CurrentPage, "btnNext");
            Assert.True(Ui.Closed(wizard));
            // Next on the last page finishes the wizard with OK.
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
        }

        [Fact]
        public void Cancel_closes_the_wizard_with_Cancel()
        {
            var wizard = Ui.Start("{" + Offers + ", 'Pages': [{'Type': 'OfferPage', 'Name': 'Offer1'}, {'Type': 'OfferPage', 'Name': 'Offer3'}]}");
            Ui.Click(wizard.CurrentPage, "btnCancel");
            Assert.True(Ui.Closed(wizard));
            Assert.Equal(DialogResult.Cancel, wizard.DialogResult);
        }
    }

    public class PreFlightTests
    {
        private static string Config(string url, string installedPath)
        {
            // CarrierUrl is the address the pre-flight check contacts; InstalledPath is the file
            // whose presence means the carrier is installed.
            return "{'CarrierService': {'ProductName': 'Demo', 'CarrierUrl': '" + url + "', 'InstalledPath': '" + installedPath + "'}, " +
                   "'Offers': [{'OfferId': 'o1', 'PageName': 'Offer1'}], 'Pages': [{'Type': 'OfferPage', 'Name': 'Offer1'}]}";
        }

        [Fact]
        public void A_failed_connection_shows_the_page_and_Retry_moves_on_once_the_server_answers()
        {
            // No server is started yet, so the first connection attempt fails.
            int port = FileServer.FreePort();
            var wizard = Ui.Start(Config($"http://127.0.0.1:{port}/Setup.exe", Ui.NewTempPath("Demo.exe")));
            var page = wizard.CurrentPage;
            Assert.IsType<PreFlightPage>(page);
            Assert.Contains("Retry", Ui.Find<Label>(page, "Line1").Text);

            Ui.Click(page, "btnNext");
            // Retrying while the server is still down keeps the pre-flight page.
            Assert.Same(page, wizard.CurrentPage);

            // A server on the same port lets the next Retry succeed.
            using (new FileServer(port))
            {
                Ui.Click(page, "btnNext");
                Assert.Equal("Offer1", wizard.CurrentPage.PageName);
            }
            wizard.Close();
        }

        [Fact]
        public void An_installed_carrier_leaves_only_Close()
        {
            string installed = Ui.NewTempPath("Demo.exe");
            // An empty file at the installed path is enough to count as installed.
            System.IO.File.WriteAllText(installed, "");
            using (var server = new FileServer())
            {
                var wizard = Ui.Start(Config(server.Url, installed));
                var page = wizard.CurrentPage;
                Assert.IsType<PreFlightPage>(page);
                Assert.Contains("already installed", Ui.Find<Label>(page, "Line1").Text);
                // Next and Cancel are both hidden, leaving Finish as the only way out.
                Assert.False(Ui.Find<Button>(page, "btnNext").Visible);
                Assert.False(Ui.Find<Button>(page, "btnCancel").Visible);

                Ui.Click(page, "btnFinish");
                Assert.True(Ui.Closed(wizard));
            }
        }
    }
}
