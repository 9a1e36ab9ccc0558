using System;
using System.Diagnostics;
using DevLib.Model;
using Newtonsoft.Json;

namespace DevLib.Service
{
    /// <summary>
    /// The carrier: the main product that the bundle downloads, installs and launches.
    /// </summary>
    public class CarrierService
    {
        private string _carrierPath;

        public string ProductName { get; set; }
        public string CarrierUrl { get; set; }
        public string InstallCommandLine { get; set; } = "";

        /// <summary>
        /// What the pages add to the install command line while the wizard runs.
        /// </summary>
        public string RuntimeInstallCommandLine { get; set; } = "";

        /// <summary>
        /// The installed program; environment variables such as %HOME% are expanded.
        /// </summary>
        public string InstalledPath { get; set; }

        public string ThankYouPageURL { get; set; }
        public InstallTrackEnum? InstallTrackType { get; set; }
        public string InstallTrackLocation { get; set; }
        public string InstallTrackName { get; set; }
        public string InstallTrackValues { get; set; }

        [JsonIgnore] public long CarrierDownloadBytesReceived { get; private set; }
        [JsonIgnore] public long CarrierDownloadTotalBytesToReceive { get; private set; }
        [JsonIgnore] public int CarrierDownloadProgressPercentage { get; private set; }
        [JsonIgnore] public bool ErrorInDownloadingCarrier { get; private set; }
        [JsonIgnore] public InstallationStatus Status { get; private set; }

        /// <summary>
        /// Downloads CarrierUrl into the temp folder, keeping the progress counters current.
        /// </summary>
        public bool DownloadCarrier()
        {
            ErrorInDownloadingCarrier = false;
            try
            {
                _carrierPath = WebExtensions.Download(CarrierUrl, "Carrier", (received, total, percentage) =>
                {
                    CarrierDownloadBytesReceived = received;
                    CarrierDownloadTotalBytesToReceive = total;
                    CarrierDownloadProgressPercentage = percentage;
                });
                LogWriter.Info($"Carrier downloaded to {_carrierPath}");
                return true;
            }
            catch (Exception ex)
            {
                LogWriter.Info($"Carrier download from {CarrierUrl} failed: {ex.Message}");
                ErrorInDownloadingCarrier = true;
                return false;
            }
        }

        public string CarrierPath()
        {
            return _carrierPath;
        }

        /// <summary>
        /// Runs the downloaded installer with both command lines and waits for it; returns "" or what went wrong.
        /// </summary>
        public string Install()
        {
            string arguments = Environment.ExpandEnvironmentVariables(InstallCommandLine + RuntimeInstallCommandLine);
            try
            {
                LogWriter.Info($"Installing carrier: {_carrierPath} {arguments}");
                using (Process process = Process.Start(new ProcessStartInfo(_carrierPath, arguments) { UseShellExecute = false }))
                {
                    Status = InstallationStatus.Started;
                    process.WaitForExit();
                    LogWriter.Info($"Carrier installer exited with {process.ExitCode}");
                    return process.ExitCode == 0 ? "" : $"The installer of {ProductName} exited with code {process.ExitCode}";
                }
            }
            catch (Exception ex)
            {
                Status = InstallationStatus.Failed;
                LogWriter.Info($"Carrier install failed: {ex.Message}");
                return ex.Message;
            }
        }

        /// <summary>
        /// Starts the installed program.
        /// </summary>
        public void LaunchCarrier(string commandLine)
        {
            string path = Environment.ExpandEnvironmentVariables(InstalledPath);
            LogWriter.Info($"Launching carrier: {path} {commandLine}");
            Process.Start(new ProcessStartInfo(path, commandLine) { UseShellExecute = false });
        }
    }
}
