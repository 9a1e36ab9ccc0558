using System;
using System.Linq;
using System.Threading;
using Microsoft.Win32;

namespace DevLib.Utilities.RegistryHelpers
{
    /// <summary>
    /// Reads registry values by full key path. The key is opened for each read, so values written by other
    /// processes are seen.
    /// </summary>
    public class RegistryHelper
    {
        private static readonly RegistryHelper Helper = new RegistryHelper();

        public static RegistryHelper Instance()
        {
            return Helper;
        }

        public object GetValue(string keyPath, string name, object defaultValue)
        {
            using (RegistryKey key = OpenKey(keyPath))
            {
                return key == null ? defaultValue : key.GetValue(name, defaultValue);
            }
        }

        /// <summary>
        /// Every value of the key as name=value lines, or null when the key is absent.
        /// </summary>
        internal string GetValues(string keyPath)
        {
            using (RegistryKey key = OpenKey(keyPath))
            {
                return key == null ? null : string.Join("\n", key.GetValueNames().Select(name => $"{name}={key.GetValue(name)}"));
            }
        }

        private static RegistryKey OpenKey(string keyPath)
        {
            int separator = keyPath.IndexOf('\\');
            string hive = separator < 0 ? keyPath : keyPath.Substring(0, separator);
            string subKey = separator < 0 ? "" : keyPath.Substring(separator + 1);
            RegistryKey root;
            switch (hive)
            {
                case "HKEY_CURRENT_USER": root = Registry.CurrentUser; break;
                case "HKEY_LOCAL_MACHINE": root = Registry.LocalMachine; break;
                default: throw new ArgumentException($"Unknown registry hive in {keyPath}");
            }
            return root.OpenSubKey(subKey);
        }
    }

    public class RegistryChangeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Polls a registry key on a background thread and raises Changed when its values differ from the last poll.
    /// </summary>
    public class RegistryChangeMonitor : IDisposable
    {
        private readonly string _keyPath;
        private Thread _thread;
        private volatile bool _running;

        public RegistryChangeMonitor(string keyPath)
        {
            _keyPath = keyPath;
        }

        public event EventHandler<RegistryChangeEventArgs> Changed;

        /// <summary>
        /// Starts polling; Changed is raised for changes made from now on.
        /// </summary>
        public void Start()
        {
            _running = true;
            string values = RegistryHelper.Instance().GetValues(_keyPath);
            _thread = new Thread(() => Poll(values)) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// Stops polling; once it returns, Changed is not raised again.
        /// </summary>
        public void Stop()
        {
            _running = false;
            if (_thread != null && _thread != Thread.CurrentThread)
            {
                _thread.Join();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Poll(string last)
        {
            while (_running)
            {
                Thread.Sleep(200);
                string values = RegistryHelper.Instance().GetValues(_keyPath);
                if (values != last && _running)
                {
                    last = values;
                    Changed?.Invoke(this, new RegistryChangeEventArgs());
                }
            }
        }
    }
}
