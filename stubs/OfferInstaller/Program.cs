// Stand-in for OfferInstaller.exe, the helper that the pages start when UseOfferInstaller is on.
// It reads its config as JSON from the pipe OfferInstallerPipe and installs the offers through the
// program's own OfferInstallationService.
using System.IO;
using System.IO.Pipes;
using DevLib;
using DevLib.Model;
using DevLib.Service;
using Newtonsoft.Json;

namespace OfferInstaller
{
    public static class Program
    {
        public static int Main()
        {
            OfferInstallerConfig config;
            using (var client = new NamedPipeClientStream(".", "OfferInstallerPipe", PipeDirection.In))
            {
                client.Connect(60000);
                config = JsonConvert.DeserializeObject<OfferInstallerConfig>(new StreamReader(client).ReadToEnd());
            }
            LogWriter.Info($"OfferInstaller received {config.Offers.Count} offers of {config.AppName}, bundle {config.EventServiceModel.BundleId}");
            string result = OfferInstallationService.Instance.Install(config.Offers, null);
            return result == "" ? 0 : 1;
        }
    }
}
