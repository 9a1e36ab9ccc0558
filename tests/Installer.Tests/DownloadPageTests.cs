using System;
using System.IO;
using System.Linq;
using DevLib.Model.BundleConfig;
using DevLib.Service;
using DevLib.WizardFramework;
using WizardPages;
using Xunit;

namespace Installer.Tests
{
    public class DownloadPageTests
    {
        [Fact]
        public void Downloads_the_carrier_records_its_path_and_installs_the_offers_alongside()
        {
            string marker = Guid.NewGuid().ToString("N");
            using (var server = new FileServer())
            {
                var wizard = Ui.Start("{'CarrierService': {'ProductName': 'Demo', 'CarrierUrl': '" + server.Url + "'}, " +
                                      "'Offers': [{'OfferId': 'o1', 'URL': '" + server.Url + "', 'CommandLine': '--offer " + marker + "'}], " +
                                      "'Pages': [{'Type': 'DownloadPage', 'Name': 'Download', 'Properties': {'InstallOffers': true}}]}");
                Assert.IsType<DownloadPage>(wizard.CurrentPage);
                Assert.True(Ui.Closed(wizard));
                wizard.WizardPages.OfType<IWaitForCompletion>().Single().WaitForCompletion();
            }

            string carrierPath = BundleConfig.Current.CarrierService.CarrierPath();
            Assert.Equal(carrierPath, ResourceManager.FindStaticResourceAndReplace("{Resource CarrierPath}"));
            Assert.Equal(File.ReadAllBytes(Ui.SetupExe), File.ReadAllBytes(carrierPath));
            Assert.Contains("--offer " + marker, File.ReadAllText(Ui.SetupLog));
        }

        [Fact]
        public void With_the_offer_helper_the_page_does_not_install_the_offers_itself()
        {
            string marker = Guid.NewGuid().ToString("N");
            using (var server = new FileServer())
            {
                var wizard = Ui.Start("{'UseOfferInstaller': true, 'CarrierService': {'ProductName': 'Demo', 'CarrierUrl': '" + server.Url + "'}, " +
                                      "'Offers': [{'OfferId': 'o1', 'URL': '" + server.Url + "', 'CommandLine': '--offer " + marker + "'}], " +
                                      "'Pages': [{'Type': 'DownloadPage', 'Name': 'Download', 'Properties': {'InstallOffers': true}}]}");
                Assert.True(Ui.Closed(wizard));
                wizard.WizardPages.OfType<IWaitForCompletion>().Single().WaitForCompletion();
            }
            Assert.DoesNotContain("--offer " + marker, File.ReadAllText(Ui.SetupLog));
        }

        [Fact]
        public void An_unreachable_carrier_url_sets_the_download_error()
        {
            var carrier = new CarrierService { CarrierUrl = $"http://127.0.0.1:{FileServer.FreePort()}/Setup.exe" };
            Assert.False(carrier.DownloadCarrier());
            Assert.True(carrier.ErrorInDownloadingCarrier);
        }

        [Fact]
        public void GetBytesString_scales_by_1024_with_about_three_digits()
        {
            var page = new DownloadPage("Download", null);
            Assert.Equal("500 B", page.GetBytesString(500));
            Assert.Equal(1.5.ToString("F2") + " KB", page.GetBytesString(1536));
            Assert.Equal(1.5.ToString("F2") + " MB", page.GetBytesString(1572864));
        }
    }
}
