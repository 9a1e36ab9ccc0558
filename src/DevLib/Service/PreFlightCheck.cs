/*
 * Validate sets CarrierIsAlreadyInstalled and a connection flag, and CreateDisplayMessage turns
 * those flags into text for the user, so it has to be called after Validate. A config without a
 * carrier passes with no checks.
 */
using System;
using System.IO;
using System.Net;
using DevLib.Model.BundleConfig;

namespace DevLib.Service
{
    /// <summary>
    /// What must hold before the setup starts: the carrier is not installed yet and its download server answers.
    /// </summary>
    public class PreFlightCheck
    {
        private readonly BundleConfig _config;
        private bool _connectionFailed;

        public PreFlightCheck(BundleConfig config)
        {
            _config = config;
        }

        public bool CarrierIsAlreadyInstalled { get; private set; }

        public bool Validate()
        {
            CarrierService carrier = _config.CarrierService;
            if (carrier == null)
            {
                return true;
            }

            // The path is expanded, so variables such as %HOME% resolve, before the file is
            // checked; an empty path counts as not installed.
            CarrierIsAlreadyInstalled = !string.IsNullOrEmpty(carrier.InstalledPath) &&
                                        File.Exists(Environment.ExpandEnvironmentVariables(carrier.InstalledPath));
            // The server is only contacted when the carrier is not installed, so an installed
            // carrier never waits on the network.
            _connectionFailed = !CarrierIsAlreadyInstalled && !ServerAnswers(carrier.CarrierUrl);
            LogWriter.Info($"Pre-flight check: installed already {CarrierIsAlreadyInstalled}, connection failed {_connectionFailed}");
            return !CarrierIsAlreadyInstalled && !_connectionFailed;
        }

        public string CreateDisplayMessage()
        {
            // Both flags cannot be set at once, because the server check is skipped when the
            // carrier is installed.
            if (CarrierIsAlreadyInstalled)
            {
                return $"{_config.CarrierService.ProductName} is already installed on this computer.";
            }
            if (_connectionFailed)
            {
                return "Setup could not connect to the download server. Check your internet connection and click Retry.";
            }
            // Also returned when Validate was never called.
            return "";
        }

        /// <summary>
        /// True when the server gives any answer to the URL, an error status included.
        /// </summary>
        private static bool ServerAnswers(string url)
        {
            try
            {
                var request = WebRequest.Create(url);
                request.Method = "HEAD";
                // 10 seconds, given in milliseconds.
                request.Timeout = 10000;
                request.GetResponse().Dispose();
                return true;
            }
            catch (WebException ex)
            {
                // A response means the server answered with an error status, which still counts as
                // an answer; a timeout or name lookup failure has no response and counts as
                // failed.
                return ex.Response != null;
            }
        }
    }
}
