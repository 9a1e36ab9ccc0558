using System.Collections.Generic;
using DevLib.DynamicData;

namespace DevLib.Model
{
    /// <summary>
    /// What the pages send to OfferInstaller.exe over its pipe.
    /// </summary>
    public class OfferInstallerConfig
    {
        public string AppName { get; set; }
        public List<OfferInstallData> Offers { get; set; }
        public EventServiceModel EventServiceModel { get; set; }
        public PostbacksData Postback { get; set; }
    }

    /// <summary>
    /// Who reports: the app and the bundle.
    /// </summary>
    public class EventServiceModel
    {
        public string AppName { get; set; }
        public string BundleId { get; set; }
    }
}
