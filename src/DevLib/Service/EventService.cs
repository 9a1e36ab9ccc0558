using System;
using DevLib.Model;
using DevLib.Model.BundleConfig;

namespace DevLib.Service
{
    /// <summary>
    /// Reports what happens to the offers and the install. Reports are written to the log.
    /// </summary>
    public static class EventService
    {
        public static void OfferShown(string offerId, int position, string ratePredictId)
        {
            LogWriter.Info($"Event OfferShown: offer {offerId}, position {position}, rate predict {ratePredictId}");
        }

        public static void OfferDeclined(string offerId)
        {
            LogWriter.Info($"Event OfferDeclined: offer {offerId}");
        }

        public static void OfferHidden(string offerId)
        {
            LogWriter.Info($"Event OfferHidden: offer {offerId}");
        }

        public static void BundleDoNotShow(bool doNotShow)
        {
            LogWriter.Info($"Event BundleDoNotShow: {doNotShow}");
        }

        /// <param name="handled">True when the caller carries on after the error.</param>
        public static void BundleInstallError(Exception exception, int code = 0, string details = null, bool handled = false)
        {
            LogWriter.Info($"Event BundleInstallError: code {code}, {details}, handled {handled}: {exception}");
        }

        public static EventServiceModel GetModel()
        {
            return new EventServiceModel { AppName = BundleConfig.Current.AppName, BundleId = BundleConfig.Current.BundleId };
        }
    }
}
