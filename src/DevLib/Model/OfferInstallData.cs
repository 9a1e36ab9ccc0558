/*
 * Flat install record built either from a config offer or from the bundle's own info, so that both
 * can be installed the same way.
 */
namespace DevLib.Model
{
    /// <summary>
    /// What it takes to download and install one offer.
    /// </summary>
    public class OfferInstallData
    {
        /// <summary>
        /// Leaves every property null, so that serializers or callers can create the object and
        /// fill it in themselves.
        /// </summary>
        public OfferInstallData()
        {
        }

        public OfferInstallData(OfferData offer)
        {
            OfferId = offer.OfferId;
            RatePredictId = offer.RatePredictId;
            // Name comes from RegistryName here, but from ProductName for the bundle's info.
            Name = offer.RegistryName;
            URL = offer.URL;
            CommandLine = offer.CommandLine;
        }

        public OfferInstallData(BundleConfig.BundleInfo bundleInfo)
        {
            OfferId = bundleInfo.OfferId;
            RatePredictId = bundleInfo.RatePredictId;
            Name = bundleInfo.ProductName;
            URL = bundleInfo.URL;
            CommandLine = bundleInfo.CommandLine;
        }

        public string OfferId { get; set; }
        public string RatePredictId { get; set; }
        public string Name { get; set; }
        public string URL { get; set; }
        public string CommandLine { get; set; }
    }
}
