using System;
using System.IO;
using System.Windows.Forms;
using DevLib.Model.BundleConfig;
using DevLib.WizardFramework;
using Microsoft.Win32;
using WizardPages;
using Xunit;

namespace Installer.Tests
{
    public class InstallingPageTests
    {
        private static string Carrier(string url, string commandLine, string tracking = "")
        {
            return "'CarrierService': {'ProductName': 'Demo', 'CarrierUrl': '" + url + "', 'InstallCommandLine': '" + commandLine + "'" + tracking + "}";
        }

        [Fact]
        public void Installs_the_carrier_with_the_pages_command_line_and_the_accepted_offer_then_closes_with_AutoHide()
        {
            string marker = Guid.NewGuid().ToString("N");
            string installed = Ui.NewTempPath("Demo.exe");
            using (var server = new FileServer())
            {
                var wizard = Ui.Start("{" + Carrier(server.Url, "--install " + installed) + ", " +
                                      "'Offers': [{'OfferId': 'o1', 'PageName': 'Offer1', 'URL': '" + server.Url + "', 'CommandLine': '--offer " + marker + "'}], " +
                                      "'Pages': [{'Type': 'OfferPage', 'Name': 'Offer1', 'Controls': {'Accept': {'Visible': true, 'CheckedCommandLine': '--extra-" + marker + "'}}}, " +
                                      "{'Type': 'InstallingPage', 'Name': 'Installing', 'Properties': {'AutoHide': true}}]}",
                    config => config.CarrierService.DownloadCarrier());
                Ui.Click(wizard.CurrentPage, "btnNext");
                Assert.IsType<InstallingPage>(wizard.CurrentPage);
                Assert.False(wizard.Visible);
                Assert.True(Ui.Pump(() => wizard.IsDisposed));
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                ((IWaitForCompletion)wizard.CurrentPage).WaitForCompletion();
            }

            Assert.True(File.Exists(installed));
            string log = File.ReadAllText(Ui.SetupLog);
            Assert.Contains($"--install {installed} --extra-{marker}", log);
            Assert.Contains("--offer " + marker, log);
        }

        [Fact]
        public void With_the_offer_helper_the_carrier_is_still_installed()
        {
            string installed = Ui.NewTempPath("Demo.exe");
            using (var server = new FileServer())
            {
                var wizard = Ui.Start("{'UseOfferInstaller': true, " + Carrier(server.Url, "--install " + installed) + ", 'Pages': [{'Type': 'InstallingPage', 'Name': 'Installing'}]}",
                    config => config.CarrierService.DownloadCarrier());
                Assert.True(Ui.Closed(wizard));
                ((IWaitForCompletion)wizard.CurrentPage).WaitForCompletion();
            }
            Assert.True(File.Exists(installed));
        }

        [Fact]
        public void Shows_the_progress_that_the_installer_writes_to_the_registry()
        {
            string key = @"Software\InstallerTests\" + Guid.NewGuid().ToString("N");
            Action<string> write = text =>
            {
                using (RegistryKey progress = Registry.CurrentUser.CreateSubKey(key))
                {
                    progress.SetValue("Progress", text);
                }
            };
            string busy = @"--track HKEY_CURRENT_USER\\" + key.Replace(@"\", @"\\") + @"\\Busy Busy";
            string tracking = @", 'InstallTrackType': 'RegistryKey', 'InstallTrackLocation': 'HKEY_CURRENT_USER\\" + key.Replace(@"\", @"\\") + "', 'InstallTrackName': 'Progress'";
            write("Status=Starting;Detail=none;Pct=0");
            using (var server = new FileServer())
            {
                var wizard = Ui.Start("{" + Carrier(server.Url, busy, tracking + ", 'InstallTrackValues': 'Status, Detail, Pct'") +
                                      ", 'Pages': [{'Type': 'InstallingPage', 'Name': 'Installing'}]}",
                    config => config.CarrierService.DownloadCarrier());
                var page = wizard.CurrentPage;
                Assert.True(Ui.Pump(() => Ui.Find<ProgressBar>(page, "ProgressBar1").Style == ProgressBarStyle.Continuous));
                Ui.Pump(() => false, 1);
                write("Status=Copying;Detail=a.dll;Pct=40");
                Assert.True(Ui.Pump(() => Ui.Find<Label>(page, "Line1").Text == "Copying" && Ui.Find<Label>(page, "Line2").Text == "a.dll" &&
                                          Ui.Find<ProgressBar>(page, "ProgressBar1").Value == 40));
                Assert.True(Ui.Closed(wizard));

                wizard = Ui.Start("{" + Carrier(server.Url, busy, tracking) + ", 'Pages': [{'Type': 'InstallingPage', 'Name': 'Installing'}]}",
                    config => config.CarrierService.DownloadCarrier());
                page = wizard.CurrentPage;
                Assert.True(Ui.Pump(() => Ui.Find<TextBox>(page, "ProgressText").Visible));
                Ui.Pump(() => false, 1);
                write("Status=Registering;Detail=b.dll;Pct=90");
                Assert.True(Ui.Pump(() => Ui.Find<TextBox>(page, "ProgressText").Text.Contains("Status=Registering;Detail=b.dll;Pct=90")));
                Assert.True(Ui.Closed(wizard));
            }
        }

        [Fact]
        public void A_hidden_or_disabled_command_line_control_adds_nothing()
        {
            using (var server = new FileServer())
            {
                var wizard = Ui.Start("{" + Carrier(server.Url, "") + ", 'Offers': [{'OfferId': 'o1', 'PageName': 'Offer1'}], " +
                                      "'Pages': [{'Type': 'OfferPage', 'Name': 'Offer1', 'Controls': {'Yes': {'CheckedCommandLine': '--hidden'}, " +
                                      "'Accept': {'Visible': true, 'Enabled': false, 'CheckedCommandLine': '--disabled'}}}, {'Type': 'InstallingPage', 'Name': 'Installing'}]}");
                Ui.Click(wizard.CurrentPage, "btnNext");
                Assert.True(Ui.Closed(wizard));
            }
            Assert.Equal("", BundleConfig.Current.CarrierService.RuntimeInstallCommandLine.Trim());
        }
    }
}
