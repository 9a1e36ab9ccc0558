/*
 * Persisted notification state, serialised to and from JSON by NotificationBundleService.
 */
using System;
using System.Collections.Generic;

namespace DevLib.Model.OfferService
{
    /// <summary>
    /// What the notification keeps between runs.
    /// </summary>
    public class NotificationData
    {
        public string LastShownBundle { get; set; }
        public DateTime LastShown { get; set; }
        /// <summary>
        /// Stays true unless a saved file sets it, because the initializer runs before
        /// deserialisation fills in properties.
        /// </summary>
        public bool ShowNotification { get; set; } = true;
        public List<OfferData> Offers { get; set; } = new List<OfferData>();
    }
}
