/*
 * Installs the given offers one after another: each is downloaded, run with its command line and
 * awaited before the next one starts. When one offer fails, the failure is recorded and the loop
 * goes on, so the result names every failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using DevLib.Model;
using DevLib.Model.BundleConfig;

namespace DevLib.Service
{
    /// <summary>
    /// Downloads offers and runs their installers.
    /// </summary>
    public class OfferInstallationService
    {
        public static OfferInstallationService Instance { get; } = new OfferInstallationService();

        /// <summary>
        /// Downloads and runs each offer with its command line, waiting for each; returns "" when all went
        /// well, else what went wrong.
        /// </summary>
        public string Install(List<OfferInstallData> offers, BundleConfig config)
        {
            var errors = new List<string>();
            foreach (OfferInstallData offer in offers)
            {
                try
                {
                    string path = WebExtensions.Download(offer.URL, Path.Combine("Offers", offer.OfferId));
                    LogWriter.Info($"Installing offer {offer.OfferId}: {path} {offer.CommandLine}");
                    using (Process process = Process.Start(new ProcessStartInfo(path, offer.CommandLine) { UseShellExecute = false }))
                    {
                        process.WaitForExit();
                        // A non-zero exit code does not throw, so it is recorded here and not in
                        // the catch.
                        if (process.ExitCode != 0)
                        {
                            errors.Add($"The installer of {offer.Name} exited with code {process.ExitCode}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Download and start failures land here, prefixed by the offer's name.
                    errors.Add($"{offer.Name}: {ex.Message}");
                }
            }
            // No errors gives "", which marks success; two failures give two lines.
            string result = string.Join(Environment.NewLine, errors);
            LogWriter.Info(result == "" ? "Offers installed" : "Offers failed: " + result);
            return result;
        }
    }
}
