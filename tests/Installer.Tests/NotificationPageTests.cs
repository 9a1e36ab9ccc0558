/*
 * Tests the notification bundle flow. Each test writes a config through Ui.Start whose first page
 * is the notification page, then drives its buttons or settings popup. It then checks what the
 * wizard shows next, what reaches the setup log, and what NotificationBundleService saved to its
 * info file. Random markers keep one run's bundle ids, offer ids and command line apart from text
 * already in the shared log and info file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevLib.Model.OfferService;
using DevLib.Service;
using DevLib.WizardFramework;
using Newtonsoft.Json;
using WizardPages;
using Xunit;

namespace Installer.Tests
{
    public class NotificationPageTests
    {
        public NotificationPageTests()
        {
            // xunit builds a new instance for every test, so this runs before each one and turns
            // the notification back on after the opt-out test saved it as off.
            NotificationBundleService.Instance.NotificationInfo.ShowNotification = true;
        }

        private static Wizard Start(string url, string marker)
        {
            // The marker appears in three places. For marker "opt-out" the config carries BundleId
            // "bundle-opt-out", OfferId "o-opt-out" and CommandLine "--offer opt-out". The pages
            // run Notification first, then DownloadOffer.
            return Ui.Start("{'BundleId': 'bundle-" + marker + "', 'BundleType': 'Page', " +
                            "'BundleInfo': {'URL': '" + url + "', 'ProductName': 'Demo Cleaner', 'OfferId': 'o-" + marker + "', 'CommandLine': '--offer " + marker + "'}, " +
                            "'Offers': [{'OfferId': 'o-" + marker + "', 'PageName': 'Notification'}], " +
                            "'Pages': [{'Type': 'NotificationPage', 'Name': 'Notification'}, {'Type': 'DownloadOfferPage', 'Name': 'DownloadOffer'}]}");
        }

        private static NotificationData SavedInfo()
        {
            // Reads the file the service writes rather than the in-memory object, so assertions
            // see only what was persisted.
            return JsonConvert.DeserializeObject<NotificationData>(File.ReadAllText(NotificationBundleService.InfoFilePath));
        }

        [Fact]
        public void Accepting_downloads_and_runs_the_bundle_offer()
        {
            // A fresh marker means the log check cannot pass on a command line written by an
            // earlier run.
            string marker = Guid.NewGuid().ToString("N");
            using (var server = new FileServer())
            {
                var wizard = Start(server.Url, marker);
                Assert.IsType<NotificationPage>(wizard.CurrentPage);
                Ui.Click(wizard.CurrentPage, "btnNext");
                Assert.IsType<DownloadOfferPage>(wizard.CurrentPage);
                // The wait stays inside the using block, so the server is still up until the
                // download page reports its work finished; only then are the log and info file
                // read.
                Assert.True(Ui.Closed(wizard));
                ((IWaitForCompletion)wizard.CurrentPage).WaitForCompletion();
            }

            // The offer's command line from the config, with this run's marker, must appear in the
            // setup log.
            Assert.Contains("--offer " + marker, File.ReadAllText(Ui.SetupLog));
            NotificationData info = SavedInfo();
            Assert.Equal("bundle-" + marker, info.LastShownBundle);
            // The offer entry saved under this run's id must be marked accepted.
            Assert.True(info.Offers.Single(offer => offer.OfferId == "o-" + marker).IsAccepted);
        }

        [Fact]
        public void After_opting_out_in_the_settings_popup_the_notification_does_not_show()
        {
            var wizard = Start("http://127.0.0.1/Setup.exe", "opt-out");
            var page = wizard.CurrentPage;
            Ui.Click(page, "SettingsButton");
            // The popup is a private field read by reflection. If the field is renamed, GetField
            // returns null and the test fails there.
            var popup = (ToolStripDropDown)page.GetType().GetField("_popup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
            // The opt-out checkbox lives inside the control hosted by the popup's first item.
            Ui.Find<CheckBox>(((ToolStripControlHost)popup.Items[0]).Control, "DoNotShowThisAgain").Checked = true;
            popup.Close();
            // Checked only after the popup closes.
            Assert.False(SavedInfo().ShowNotification);
            wizard.Close();

            wizard = Start("http://127.0.0.1/Setup.exe", "opt-out");
            // Same config started again: with the saved opt-out, the wizard settles with no
            // current page and closes itself.
            Assert.Null(wizard.CurrentPage);
            Assert.True(Ui.Closed(wizard));
        }

        [Fact]
        public void A_failed_offer_install_offers_Retry_and_Cancel_ends_the_wizard()
        {
            // A port that was free at the probe and has no server behind it, so the download
            // cannot connect.
            var wizard = Start($"http://127.0.0.1:{FileServer.FreePort()}/Setup.exe", "unreachable");
            // Armed before the click, because the error box is modal and the click does not return
            // until it closes.
            Ui.Answer(DialogResult.Cancel);
            Ui.Click(wizard.CurrentPage, "btnNext");
            Assert.True(Ui.Closed(wizard));
            // Cancel in the Retry/Cancel box ends the wizard with Abort, not Cancel.
            Assert.Equal(DialogResult.Abort, wizard.DialogResult);
            // The page's progress timer outlives the closed window; in the program the message loop ends with it.
            ((Timer)typeof(DownloadOfferPage).GetField("_timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard.CurrentPage)).Stop();
        }

        [Fact]
        public void Retry_installs_the_offer_again_and_moves_on_once()
        {
            int port = FileServer.FreePort();
            FileServer server = null;
            // The server is created from inside the box's modal loop, just before answering Retry.
            // The first download attempt fails, and the retry finds the server running on the
            // chosen port.
            Ui.Answer(DialogResult.Retry, () => server = new FileServer(port));
            var wizard = Ui.Start("{'BundleInfo': {'URL': 'http://127.0.0.1:" + port + "/Setup.exe', 'ProductName': 'Demo Cleaner', 'OfferId': 'o-retry', 'CommandLine': '--offer retry'}, " +
                                  "'Offers': [{'OfferId': 'o1', 'PageName': 'Offer1'}, {'OfferId': 'o2', 'PageName': 'Offer2'}], " +
                                  "'Pages': [{'Type': 'DownloadOfferPage', 'Name': 'DownloadOffer'}, {'Type': 'OfferPage', 'Name': 'Offer1'}, {'Type': 'OfferPage', 'Name': 'Offer2'}]}");
            // This config has no BundleId or BundleType. The download page comes first, and two
            // offer pages follow it.
            Assert.True(Ui.Pump(() => wizard.CurrentPage is OfferPage));
            // Pumps one more second with a condition that never holds, to show the wizard does not
            // advance a second time past Offer1.
            Ui.Pump(() => false, 1);
            Assert.Equal("Offer1", wizard.CurrentPage.PageName);
            server.Dispose();
            wizard.Close();
        }
    }
}
