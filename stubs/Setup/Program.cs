// Stand-in for the carrier's installer and the offers' installers that the wizard downloads and runs.
// It records each command line it gets in Setup.log in the temp folder. With --install <path> it copies
// itself to <path>, the installed program that the wizard launches later. With --track <key> <name> it
// writes "Status=...;Detail=...;Pct=..." values, a second apart, to that registry value.
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;

namespace Setup
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string self = typeof(Program).Assembly.Location;
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "Setup.log"),
                $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {self} {string.Join(" ", args)}{Environment.NewLine}");

            int track = Array.IndexOf(args, "--track");
            if (track >= 0)
            {
                string keyPath = args[track + 1].Substring("HKEY_CURRENT_USER\\".Length);
                for (int pct = 0; pct <= 100; pct += 25)
                {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
                    {
                        key.SetValue(args[track + 2], $"Status=Installing;Detail=Step {pct / 25 + 1} of 5;Pct={pct}");
                    }
                    Thread.Sleep(1000);
                }
            }

            int install = Array.IndexOf(args, "--install");
            if (install >= 0)
            {
                string target = args[install + 1];
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
                File.Copy(self, target, true);
            }
            return 0;
        }
    }
}
