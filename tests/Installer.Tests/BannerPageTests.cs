using System;
using System.IO;
using DevLib;
using WizardPages;
using Xunit;

namespace Installer.Tests
{
    public class BannerPageTests
    {
        private static string Config(string url, string installed, string marker)
        {
            return "{'OfferUrl': 'http://127.0.0.1/offer-" + marker + "', 'Resources': {'ProductName': 'Demo'}, " +
                   "'CarrierService': {'ProductName': 'Demo', 'CarrierUrl': '" + url + "', 'InstallCommandLine': '--install " + installed + "', " +
                   "'InstalledPath': '" + installed + "', 'ThankYouPageURL': 'http://127.0.0.1/thanks-" + marker + "'}, " +
                   "'Pages': [{'Type': 'BannerPage', 'Name': 'Banner', 'Properties': {'LaunchCarrierCommandLine': '--launch-" + marker + "'}, " +
                   "'Controls': {'chbShowThankYouPage': {'Visible': true}}}]}";
        }

        [Fact]
        public void Finish_launches_the_carrier_opens_the_pages_and_closes()
        {
            string marker = Guid.NewGuid().ToString("N");
            string installed = Ui.NewTempPath("Demo.exe");
            using (var server = new FileServer())
            {
                var wizard = Ui.Start(Config(server.Url, installed, marker), config =>
                {
                    config.CarrierService.DownloadCarrier();
                    config.CarrierService.Install();
                });
                var page = wizard.CurrentPage;
                Assert.IsType<BannerPage>(page);
                Assert.Equal("Thank you for installing Demo®", Ui.Find<System.Windows.Forms.Label>(page, "Header1").Text);

                Ui.Click(page, "btnFinish");
                Assert.True(Ui.Closed(wizard));
            }

            Assert.True(Ui.Pump(() => File.ReadAllText(Ui.SetupLog).Contains($"{installed} --launch-{marker}")));
            string log = File.ReadAllText(LogWriter.LogPath);
            Assert.Contains("Opening web page http://127.0.0.1/thanks-" + marker, log);
            Assert.Contains("Opening web page http://127.0.0.1/offer-" + marker, log);
        }

        [Fact]
        public void Is_passed_over_until_the_carrier_install_has_started()
        {
            using (var server = new FileServer())
            {
                var wizard = Ui.Start(Config(server.Url, Ui.NewTempPath("Demo.exe"), "none"));
                Assert.Null(wizard.CurrentPage);
                Assert.True(Ui.Closed(wizard));
            }
        }
    }
}
