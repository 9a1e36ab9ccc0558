using System.Collections.Generic;
using DevLib.Model;
using DevLib.Model.BundleConfig;

namespace DevLib.Service
{
    /// <summary>
    /// The offers of the current bundle config.
    /// </summary>
    public class OfferService
    {
        public static OfferService Instance { get; } = new OfferService();

        public List<OfferData> GetOfferData()
        {
            return BundleConfig.Current.Offers;
        }

        /// <summary>
        /// Opens the config's offer URL, when it has one.
        /// </summary>
        public void ShowOfferUrl()
        {
            if (!string.IsNullOrEmpty(BundleConfig.Current.OfferUrl))
            {
                SystemService.ShowWebPage(BundleConfig.Current.OfferUrl);
            }
        }
    }
}
