/*
 * Keeps one NotificationData in memory, read from the info file when Instance is first used.
 * SaveOffer changes only that copy, and SaveNotificationInfoFile must be called to write it back
 * to disk.
 */
using System;
using System.IO;
using DevLib.Model;
using DevLib.Model.OfferService;
using Newtonsoft.Json;

namespace DevLib.Service
{
    /// <summary>
    /// The notification info file, kept in the user's application-data folder.
    /// </summary>
    public class NotificationBundleService
    {
        public static NotificationBundleService Instance { get; } = new NotificationBundleService();

        public static string InfoFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Installer", "notification.info.json"); }
        }

        private NotificationBundleService()
        {
            // Without a file, the defaults apply, including ShowNotification set to true. A file
            // that does not parse throws here, when Instance is first touched.
            NotificationInfo = File.Exists(InfoFilePath)
                ? JsonConvert.DeserializeObject<NotificationData>(File.ReadAllText(InfoFilePath))
                : new NotificationData();
        }

        public NotificationData NotificationInfo { get; }

        public void SaveNotificationInfoFile()
        {
            // Creates the Installer folder first, because WriteAllText fails when the directory is
            // missing; an existing folder is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(InfoFilePath));
            File.WriteAllText(InfoFilePath, JsonConvert.SerializeObject(NotificationInfo, Formatting.Indented));
        }

        /// <summary>
        /// Adds the offer to the info, or replaces the one with its id.
        /// </summary>
        public void SaveOffer(OfferData offer)
        {
            // Removing by id before adding means an offer saved twice leaves one entry, which then
            // sits at the end of the list.
            NotificationInfo.Offers.RemoveAll(saved => saved.OfferId == offer.OfferId);
            NotificationInfo.Offers.Add(offer);
        }
    }
}
