using System.Diagnostics;

namespace DevLib.Service
{
    public static class SystemService
    {
        /// <summary>
        /// Opens the URL in the default browser.
        /// </summary>
        public static void ShowWebPage(string url)
        {
            LogWriter.Info($"Opening web page {url}");
            Process.Start(url);
        }
    }
}
