using System;
using System.Diagnostics;

namespace DevLib.Service
{
    public static class SystemService
    {
        /// <summary>
        /// Opens the URL in the default browser; on Unix through xdg-open, as Mono does not hand URLs on.
        /// </summary>
        public static void ShowWebPage(string url)
        {
            LogWriter.Info($"Opening web page {url}");
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start("xdg-open", url);
            }
            else
            {
                Process.Start(url);
            }
        }
    }
}
