using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevLib.Model.BundleConfig;
using DevLib.Service;
using DevLib.WizardFramework;

namespace WizardPages
{
    public static class Program
    {
        /// <summary>
        /// Runs the wizard of the bundle config given as the first argument, else of bundle.json beside the exe.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (sender, e) => EventService.BundleInstallError(e.Exception);

            string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bundle.json");
            var wizard = new Wizard(BundleConfig.Load(path));
            Application.Run(wizard);

            foreach (IWaitForCompletion page in wizard.WizardPages.OfType<IWaitForCompletion>())
            {
                page.WaitForCompletion();
            }
        }
    }
}
