using System.Collections.Generic;
using System.IO;
using DevLib.Service;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DevLib.Model.BundleConfig
{
    /// <summary>
    /// The bundle's config file: what the wizard shows, installs and reports.
    /// </summary>
    public class BundleConfig
    {
        /// <summary>
        /// The config that the pages and services work with.
        /// </summary>
        public static BundleConfig Current { get; set; }

        public string AppName { get; set; }
        public string BundleId { get; set; }
        public BundleTypeEnum BundleType { get; set; }
        public bool UseOfferInstaller { get; set; }
        public bool BannerOffer { get; set; }
        public string OfferUrl { get; set; }
        public CarrierService CarrierService { get; set; }
        public BundleInfo BundleInfo { get; set; }
        public Dictionary<string, string> Resources { get; set; } = new Dictionary<string, string>();
        public List<OfferData> Offers { get; set; } = new List<OfferData>();
        public List<PageConfig> Pages { get; set; } = new List<PageConfig>();

        /// <summary>
        /// Reads the config file, makes it the current config and adds its resources.
        /// </summary>
        public static BundleConfig Load(string path)
        {
            Current = JsonConvert.DeserializeObject<BundleConfig>(File.ReadAllText(path));
            foreach (KeyValuePair<string, string> resource in Current.Resources)
            {
                ResourceManager.AddResource(resource.Key, resource.Value);
            }
            return Current;
        }
    }

    /// <summary>
    /// A page of the wizard: its class in WizardPages, its name, and the values of its properties and controls.
    /// </summary>
    public class PageConfig
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public Dictionary<string, JToken> Properties { get; set; } = new Dictionary<string, JToken>();
        public Dictionary<string, Dictionary<string, JToken>> Controls { get; set; } = new Dictionary<string, Dictionary<string, JToken>>();
    }

    /// <summary>
    /// The bundle's own offer.
    /// </summary>
    public class BundleInfo
    {
        public string URL { get; set; }
        public string ProductName { get; set; }
        public string OfferId { get; set; }
        public string RatePredictId { get; set; }
        public string CommandLine { get; set; }
    }
}
