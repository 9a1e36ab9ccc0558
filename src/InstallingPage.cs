/*
 * Shows a wizard page that starts the carrier and offer installs in the background and moves the
 * wizard on when they finish. ShowPage picks the paths: offers go either to an external
 * OfferInstaller.exe, fed its settings as JSON through a named pipe, or to the in-process offer
 * service, and the carrier install runs asynchronously. When the carrier reports progress through
 * a registry key, a polling task waits for the key and a registry monitor then feeds Line1, Line2,
 * the progress bar or the text log. The async results kept in fields let WaitForCompletion block
 * until the started work ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevLib;
using DevLib.Controls;
using DevLib.DynamicData;
using DevLib.Logic;
using DevLib.Model;
using DevLib.Model.BundleConfig;
using DevLib.Service;
using DevLib.Utilities;
using DevLib.Utilities.RegistryHelpers;
using DevLib.WizardFramework;

namespace WizardPages
{
    public partial class InstallingPage : WizardPageBase, IWaitForCompletion
    {
        /// <summary>
        /// Holds the key names that the carrier's registry progress text uses and the values parsed
        /// from one reading of that text.
        /// </summary>
        private class ProgressDetails
        {
            public string StatusKey { get; set; }
            public string StatusValue { get; set; }
            public string DetailedKey { get; set; }
            public string DetailedValue { get; set; }
            public string ProgressKey { get; set; }
            public int ProgressValue { get; set; }

            /// <summary>
            /// Expects a comma-separated list with at least three entries, in the order status,
            /// detailed, progress; fewer entries throw an index error. For example "Status, Detail,
            /// Percent" gives the keys "Status", "Detail" and "Percent".
            /// </summary>
            public ProgressDetails(string values)
            {
                var keys = values.Split(',');

                StatusKey = keys[0].Trim();
                DetailedKey = keys[1].Trim();
                ProgressKey = keys[2].Trim();
            }
        }

        /// <summary>
        /// Async handles of the carrier install, the in-process offer install and the registry-key
        /// polling; each stays null when its work is not started, and WaitForCompletion checks for
        /// that.
        /// </summary>
        private IAsyncResult _arCarrier;
        private IAsyncResult _arOffers;
        private IAsyncResult _trackInstall;

        public InstallingPage(string pageName, IWizard wizard)
            : base(pageName, wizard)
        {
            InitializeComponent();

            // Without a carrier service, the "{0}" placeholders stay in the header and first line.
            if (BundleConfig.CarrierService != null)
            {
                Line1.Text = Line1.Text.Replace("{0}", BundleConfig.CarrierService.ProductName);
                Header1.Text = Header1.Text.Replace("{0}", BundleConfig.CarrierService.ProductName);
            }
        }

        #region Properties

        public bool InstallCarrier { get; set; } = true;

        public bool InstallOffers { get; set; } = true;

        /// <summary>
        /// Write-only; when set, ShowPage hides the form and a finished carrier install closes the
        /// page instead of moving to the next one.
        /// </summary>
        private bool _autoHide = false;

        public bool AutoHide { set { _autoHide = value; } } 

        #endregion

        /// <summary>
        /// Maps each offer to its install data, keeping the order; a null list throws from Select.
        /// </summary>
        public List<OfferInstallData> GetOfferInstallData(List<OfferData> offerData)
        {
            return offerData.Select(offer => new OfferInstallData(offer)).ToList();
        }

        public override void ShowPage()
        {
            base.ShowPage();

            if (_autoHide)
            {
                HideForm();
            }

            if (InstallOffers && BundleConfig.UseOfferInstaller)
            {
                // When the external offer installer is used, it installs the offers, and it moves
                // the page on only when no carrier is installed; otherwise the carrier install
                // below does. BeginInvoke runs the method on the UI thread after ShowPage returns.
                BeginInvoke((Action) RunOfferInstaller);
            }
            // Skipped only when the external installer handles the offers and no carrier is
            // installed, because RunOfferInstaller then moves the page on itself.
            if (!InstallOffers || !BundleConfig.UseOfferInstaller || InstallCarrier)
            {
                // In-process offers are installed only outside the editor and only when none are
                // handed to the external installer.
                if (InstallOffers && !BundleConfig.UseOfferInstaller && !IsDisplayingOnEditor)
                {
                    var offerSelectionLogic = new OfferSelectionLogic();
                    var offersInstallData = offerSelectionLogic.GetOffersInstallData();
                    if (offersInstallData.Count > 0)
                    {
                        // Runs the offer service's Install on a pool thread; OnOfferInstalled
                        // collects the result there.
                        _arOffers = new Func<List<OfferInstallData>, BundleConfig, string>(OfferInstallationService.Instance.Install)
                            .BeginInvoke(offersInstallData, BundleConfig, OnOfferInstalled, null);
                    }
                }

                if (BundleConfig.CarrierService != null && InstallCarrier)
                {
                    // This must run before Install starts so the carrier receives the extra
                    // arguments.
                    ProcessCarrierCommandLineFromPages();

                    // Runs the carrier install on a pool thread; OnCarrierInstalled moves the
                    // wizard on once it ends.
                    _arCarrier = new Func<string>(BundleConfig.CarrierService.Install).BeginInvoke(OnCarrierInstalled, null);

                    if (BundleConfig.CarrierService.InstallTrackType == InstallTrackEnum.RegistryKey)
                    {
                        // Registry progress is tracked only for the registry-key type:
                        // CheckKeyExists polls off the UI thread and TrackInstall continues when
                        // it returns.
                        _trackInstall =
                            new Func<bool>(CheckKeyExists).BeginInvoke(TrackInstall, null);
                    }
                }
                else
                {
                    // With no carrier to install, the page moves on at once, even while an
                    // in-process offer install may still run; WaitForCompletion can wait for it
                    // later.
                    GoNextPage();
                }
            }
            if (animationControl1.Visible)
            {
                animationControl1.StartAnimation();
            }
        }

        /// <summary>
        /// Runs as the polling callback on a pool thread, so every control change is marshalled to
        /// the UI thread with BeginInvoke.
        /// </summary>
        private void TrackInstall(IAsyncResult ar)
        {
            LogWriter.Info("TrackInstall called");

            var keyFound = ar.GetFuncResult<bool>();

            // After a timeout no monitor is started and the marquee bar keeps running.
            if (!keyFound)
            {
                return;
            }

            // With no tracking keys configured, each registry value is shown raw in the text box;
            // with keys, the bar switches from marquee to a continuous bar starting at 0 that
            // UpdateProgress fills.
            if (BundleConfig.CarrierService.InstallTrackType != null && string.IsNullOrEmpty(BundleConfig.CarrierService.InstallTrackValues))
            {
                ProgressText.BeginInvoke((MethodInvoker)(() => ProgressText.Visible = true));
            }
            else if (BundleConfig.CarrierService.InstallTrackType != null && !string.IsNullOrEmpty(BundleConfig.CarrierService.InstallTrackValues))
            {
                ProgressText.BeginInvoke((MethodInvoker)(() => ProgressText.Visible = false));
                ProgressBar1.BeginInvoke((MethodInvoker)(() =>
                {
                    ProgressBar1.Value = 0;
                    ProgressBar1.Style = ProgressBarStyle.Continuous;
                }));
            }

            if (BundleConfig.CarrierService.InstallTrackType == InstallTrackEnum.RegistryKey)
            {
                _regMonitor = new RegistryChangeMonitor(BundleConfig.CarrierService.InstallTrackLocation);
                _regMonitor.Changed += OnRegChanged;
                _regMonitor.Start();
                // The carrier install may have ended before the monitor existed, when
                // OnCarrierInstalled found none to stop.
                if (_arCarrier.IsCompleted)
                {
                    _regMonitor.Dispose();
                }
            }
        }

        /// <summary>
        /// Polls the tracking value once a second; it returns false once the counter passes 120, so
        /// a missing value gives up after about two minutes.
        /// </summary>
        private bool CheckKeyExists()
        {
            var counter = 0;
            var counterLimit = 120;

            while (RegistryHelper.Instance().GetValue(BundleConfig.CarrierService.InstallTrackLocation, BundleConfig.CarrierService.InstallTrackName, null) == null && counter <= counterLimit)
            {
                counter++;
                LogWriter.Info($"CheckKeyExists: {BundleConfig.CarrierService.InstallTrackLocation}, {BundleConfig.CarrierService.InstallTrackName}={RegistryHelper.Instance().GetValue(BundleConfig.CarrierService.InstallTrackLocation, BundleConfig.CarrierService.InstallTrackName, null)}, Try={counter}");
                System.Threading.Thread.Sleep(1000);
            }

            return counter <= counterLimit;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke, so the pipe wait below blocks the page until
        /// the external installer connects.
        /// </summary>
        private void RunOfferInstaller()
        {
            try
            {
                var offerSelectionLogic = new OfferSelectionLogic();
                var offersInstallData = offerSelectionLogic.GetOffersInstallData();
                if (offersInstallData.Count == 0)
                {
                    LogWriter.Info("No Offers to install");
                    return;
                }

                var currentAssemblyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                LogWriter.Info($"OfferInstaller DirectoryName : {currentAssemblyDir}");
                var offerInstallerFile = Path.Combine(currentAssemblyDir, "OfferInstaller.exe");
                LogWriter.Info($"OfferInstaller file path: {offerInstallerFile}");

                if (File.Exists(offerInstallerFile))
                {
                    // The file name is relative and the working directory is set to the assembly
                    // folder, the one just checked for the executable.
                    var offerInstaller = new Process { StartInfo = new ProcessStartInfo("OfferInstaller.exe") { WorkingDirectory = currentAssemblyDir } };
                    offerInstaller.Start();
                    offerInstaller.Dispose();
                    LogWriter.Info("OfferInstaller process started");

                    var offerInstallerConfig = new OfferInstallerConfig
                    {
                        AppName = BundleConfig.AppName,
                        Offers = offersInstallData,
                        EventServiceModel = EventService.GetModel(),
                        Postback = new PostbacksData(BundleConfig)
                    };
                    // The pipe is created only after the process starts, and WaitForConnection
                    // waits for that process to open it before the settings are sent as JSON.
                    using (var pipeServer = new NamedPipeServerStream("OfferInstallerPipe", PipeDirection.Out))
                    {
                        LogWriter.Info("OfferInstaller , server created");
                        pipeServer.WaitForConnection();
                        LogWriter.Info("OfferInstaller , is connected");
                        using (var sw = new StreamWriter(pipeServer))
                        {
                            LogWriter.Info("OfferInstaller , start sending data");
                            sw.Write(SimpleJson.SerializeDynamic(offerInstallerConfig));
                            pipeServer.WaitForPipeDrain();
                        }
                        LogWriter.Info("OfferInstaller , sending data is finished");
                    }
                }
                else
                {
                    LogWriter.Info("OfferInstaller file not found");
                }
            }
            finally
            {
                //Only In the case when we not need install carrier
                if (!InstallCarrier)
                {
                    // Runs on every exit, including no offers, a missing executable or an
                    // exception, so the wizard still moves on when no carrier install will do so.
                    BeginInvoke((Action)GoNextPage);
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread; an error raised while getting the offer result is reported as an
        /// install error and the page is not moved on from here.
        /// </summary>
        private void OnOfferInstalled(IAsyncResult ar)
        {
            try
            {
                LogWriter.Info("OnOfferInstalled called");

                ar.GetFuncResult<List<OfferInstallData>, BundleConfig, string>();
            }
            catch (Exception ex)
            {
                EventService.BundleInstallError(ex, 22);
            }
        }

        private void OnCarrierInstalled(IAsyncResult ar)
        {
            try
            {
                // The monitor is stopped first so no further registry changes update the page
                // after the install ends.
                if (_regMonitor != null)
                {
                    _regMonitor.Stop();
                    _regMonitor.Dispose();
                }

                LogWriter.Info("OnCarrierInstalled called");

                ar.GetFuncResult<string>();

                // Inside the editor the page stays put.
                if (IsDisplayingOnEditor)
                {
                    return;
                }

                if (!_autoHide)
                {
                    BeginInvoke((Action)GoNextPage);
                }
                else
                {
                    BeginInvoke((Action)CloseWizardPage);
                }
            }
            catch (Exception ex)
            {
                EventService.BundleInstallError(ex, (int)BundleInstallErrors.ErrorInstalling);
            }
        }

        /// <summary>
        /// Blocks the caller until each started operation ends, in the order carrier, offers,
        /// registry polling; the polling is waited on only when tracking keys are configured.
        /// </summary>
        public void WaitForCompletion()
        {
            if (_arCarrier != null && InstallCarrier)
            {
                LogWriter.Info("Wait Carrier");
                _arCarrier.AsyncWaitHandle.WaitOne();
                LogWriter.Info("End Wait Carrier");
            }

            if (_arOffers != null && InstallOffers)
            {
                LogWriter.Info("Wait Offers");
                _arOffers.AsyncWaitHandle.WaitOne();
                LogWriter.Info("End Wait Offers");
            }

            if (_trackInstall != null && BundleConfig.CarrierService.InstallTrackType != null && !string.IsNullOrEmpty(BundleConfig.CarrierService.InstallTrackValues))
            {
                LogWriter.Info("Wait TrackInstall");
                _trackInstall.AsyncWaitHandle.WaitOne();
                LogWriter.Info("End Wait TrackInstall");
            }
        }

        #region Events

        private RegistryChangeMonitor _regMonitor;
        /// <summary>
        /// Reads the current tracking value on each change; the text box's visibility, set in
        /// TrackInstall, decides between appending the raw text and parsing it.
        /// </summary>
        private void OnRegChanged(object sender, RegistryChangeEventArgs e)
        {
            var text = RegistryHelper.Instance().GetValue(BundleConfig.CarrierService.InstallTrackLocation, BundleConfig.CarrierService.InstallTrackName, "");
            if (ProgressText.Visible)
            {
                ProgressText.BeginInvoke((MethodInvoker)(() =>
                {
                    ProgressText.AppendText($"{text}{Environment.NewLine}");
                    ProgressText.ScrollToCaret();
                }));
            }
            else
            {
                var progressDetails = ConvertTextToProgressDetails(text as string);
                UpdateProgress(progressDetails);
            }
        }

        /// <summary>
        /// Splits the text on ';' and takes, for each key, the first entry that starts with it,
        /// with the part after '=' as its value. For example
        /// "Status=Copying;Detail=a.dll;Percent=40" gives "Copying", "a.dll" and 40. A missing
        /// entry leaves its text value null, and a missing progress entry gives 0 through
        /// Convert.ToInt32.
        /// </summary>
        private ProgressDetails ConvertTextToProgressDetails(string text)
        {
            var progressDetails = new ProgressDetails(BundleConfig.CarrierService.InstallTrackValues);
            var values = text.Split(';');

            var statusKeyValue = values.FirstOrDefault(x => x.StartsWith(progressDetails.StatusKey))?.Split('=');
            var detailedKeyValue = values.FirstOrDefault(x => x.StartsWith(progressDetails.DetailedKey))?.Split('=');
            var progressKeyValue = values.FirstOrDefault(x => x.StartsWith(progressDetails.ProgressKey))?.Split('=');

            progressDetails.StatusValue = statusKeyValue?[1];
            progressDetails.DetailedValue = detailedKeyValue?[1];
            progressDetails.ProgressValue = Convert.ToInt32(progressKeyValue?[1]);

            return progressDetails;
        }

        private void UpdateProgress(ProgressDetails progressDetails)
        {
            // Only the literal text "null" leaves a line unchanged.
            if (progressDetails.StatusValue != "null")
            {
                Line1.BeginInvoke((MethodInvoker)(() =>
                {
                    Line1.Text = progressDetails.StatusValue;
                }));
            }

            if (progressDetails.DetailedValue != "null")
            {
                Line2.BeginInvoke((MethodInvoker)(() =>
                {
                    Line2.Text = progressDetails.DetailedValue;
                }));
            }

            // The value is set on every update; it must lie within the bar's range, 0 to 100 by
            // default, or the setter throws.
            ProgressBar1.BeginInvoke((MethodInvoker)(() =>
            {
                ProgressBar1.Value = progressDetails.ProgressValue;
            }));
        }

        #endregion

        /// <summary>
        /// Stops the animation before leaving the page.
        /// </summary>
        public override bool BeforeGoingNextPage()
        {
            if (animationControl1.Visible)
            {
                animationControl1.StopAnimation();
            }
            return base.BeforeGoingNextPage();
        }

        private void ProcessCarrierCommandLineFromPages()
        {
            // Reset first so that each call rebuilds the arguments instead of appending to those
            // of an earlier call.
            BundleConfig.CarrierService.RuntimeInstallCommandLine = "";
            foreach (WizardPageBase page in _wizard.WizardPages)
            {
                ProcessCarrierCommandLineFromPage(page);
            }
        }

        private void ProcessCarrierCommandLineFromPage(WizardPageBase page)
        {
            foreach (Control ctrl in page.Controls)
            {
                ProcessCarrierCommandLineFromControl(ctrl);
            }
        }

        /// <summary>
        /// Walks the whole control tree depth first; each enabled, visible control that supplies
        /// carrier arguments adds a space and its text, so "/a" then "/b" give " /a /b". Children
        /// are still visited when their parent is skipped.
        /// </summary>
        private void ProcessCarrierCommandLineFromControl(Control control)
        {
            var commandLineControl = control as ICommandLine;
            if (commandLineControl != null && control.Enabled && control.Visible)
            {
                BundleConfig.CarrierService.RuntimeInstallCommandLine = BundleConfig.CarrierService.RuntimeInstallCommandLine + " " + commandLineControl.GetCarrierCommandLine();
            }
            foreach (Control child in control.Controls)
            {
                ProcessCarrierCommandLineFromControl(child);
            }
        }
    }
}
