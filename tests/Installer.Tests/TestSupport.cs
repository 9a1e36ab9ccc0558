/*
 * Ui writes a JSON config into a fresh temp folder, builds and shows a Wizard from it, and drives
 * it on the test thread. It pumps the WinForms message loop, clicks buttons by name and answers
 * message boxes from a timer. FileServer serves the Setup.exe found beside the test assembly over
 * HttpListener on a loopback port. Test parallelization is off for the assembly because tests
 * share static state such as BundleConfig.Current and the Setup.log path.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DevLib.Model.BundleConfig;
using DevLib.WizardFramework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Installer.Tests
{
    /// <summary>
    /// Builds wizards from configs the way the program does, and drives them.
    /// </summary>
    public static class Ui
    {
        public static string SetupExe
        {
            // Setup.exe must sit in the test output folder; FileServer.Serve reads it from here.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Setup.exe"); }
        }

        public static string SetupLog
        {
            get { return Path.Combine(Path.GetTempPath(), "Setup.log"); }
        }

        public static string NewTempPath(string name)
        {
            // Each call creates a new GUID-named folder under the temp path's InstallerTests
            // folder, so files from different calls never collide.
            return Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "InstallerTests", Guid.NewGuid().ToString("N"))).FullName, name);
        }

        /// <summary>
        /// Loads the config (JSON with ' for ") and builds its wizard as the program does, runs prepare
        /// after the pre-flight check, and shows the wizard.
        /// </summary>
        public static Wizard Start(string json, Action<BundleConfig> prepare = null)
        {
            string path = NewTempPath("bundle.json");
            // Single quotes become double quotes, so "{'A': 1}" is written as {"A": 1}. A config
            // therefore cannot contain a literal apostrophe.
            File.WriteAllText(path, json.Replace('\'', '"'));
            var wizard = new Wizard(BundleConfig.Load(path));
            // prepare runs after loading and before the wizard is shown.
            prepare?.Invoke(BundleConfig.Current);
            wizard.Show();
            // Returns once a first page exists or the wizard has closed or hidden; the opt-out
            // case returns with CurrentPage still null.
            Pump(() => wizard.CurrentPage != null || wizard.IsDisposed || !wizard.Visible);
            return wizard;
        }

        public static bool Pump(Func<bool> done, int seconds = 30)
        {
            // Polls done about every 10 ms while dispatching messages. It returns done's final
            // value, so a timeout yields false; the default limit is 30 seconds.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches the whole control tree under root. Single throws when no control, or more
            // than one, has the name.
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
            // Lets messages posted by the click run before the caller checks state.
            Application.DoEvents();
        }

        public static bool Closed(Wizard wizard)
        {
            return Pump(() => wizard.IsDisposed || !wizard.Visible);
        }

        /// <summary>
        /// Answers the next message box with the result, from inside its modal loop, after running first.
        /// </summary>
        public static System.Windows.Forms.Timer Answer(DialogResult result, Action first = null)
        {
            // A WinForms timer ticks on the UI thread through the message loop. A modal box's own
            // loop dispatches those ticks, so the handler runs while the box is up.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Matches any open form whose type name contains "MessageBox".
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name.Contains("MessageBox"));
                if (box != null)
                {
                    // Stopped before first runs, so a later tick cannot answer a second box.
                    timer.Stop();
                    first?.Invoke();
                    // Setting DialogResult on a modal form closes it with that result.
                    box.DialogResult = result;
                }
            };
            timer.Start();
            // Returned so a caller can stop it when no box may appear.
            return timer;
        }
    }

    /// <summary>
    /// Serves the Setup stand-in at /Setup.exe on 127.0.0.1; any other path answers 404.
    /// </summary>
    public sealed class FileServer : IDisposable
    {
        /// <summary>
        /// Serves a single loopback prefix.
        /// </summary>
        private readonly HttpListener _listener = new HttpListener();

        public FileServer(int port = 0)
        {
            // Port 0 picks a free port; an explicit port lets a test start the server later on an
            // address it already handed out.
            Port = port == 0 ? FreePort() : port;
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _listener.Start();
            // A background thread, so an undisposed server does not keep the process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get; }

        public string Url
        {
            get { return $"http://127.0.0.1:{Port}/Setup.exe"; }
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // The port the system assigned to the probe bound at port 0, released again before
            // returning.
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            // The file is read once per server and reused for every request.
            byte[] body = File.ReadAllBytes(Ui.SetupExe);
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext blocks. Dispose closes the listener, which makes it throw, and
                    // the thread returns.
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                // Only /Setup.exe is served; every other path gets 404 with no body.
                if (context.Request.Url.AbsolutePath != "/Setup.exe")
                {
                    context.Response.StatusCode = 404;
                }
                else
                {
                    context.Response.ContentLength64 = body.Length;
                    // HEAD gets the length header without the body.
                    if (context.Request.HttpMethod != "HEAD")
                    {
                        context.Response.OutputStream.Write(body, 0, body.Length);
                    }
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
