/*
 * Appends timestamped lines to the log file and serialises writers within the process with one
 * lock.
 */
using System;
using System.IO;

namespace DevLib
{
    /// <summary>
    /// The program's log, Installer.log in the temp folder.
    /// </summary>
    public static class LogWriter
    {
        private static readonly object Lock = new object();

        public static string LogPath
        {
            get { return Path.Combine(Path.GetTempPath(), "Installer.log"); }
        }

        public static void Info(string message)
        {
            lock (Lock)
            {
                // Each call opens, appends to and closes the file, and the line starts with the
                // local time to milliseconds.
                File.AppendAllText(LogPath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}{Environment.NewLine}");
            }
        }
    }
}
