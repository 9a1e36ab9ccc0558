using System.Linq;
using DevLib.Model;
using DevLib.Service;

namespace DevLib.WizardFramework
{
    /// <summary>
    /// Base of a notification page: it shows its offer while the user has not opted out of notifications.
    /// </summary>
    public class BaseNotificationOfferPage : WizardPageBase
    {
        protected OfferData _offerData;

        public BaseNotificationOfferPage(string pageName, IWizard wizard)
            : base(pageName, wizard)
        {
            _offerData = OfferService.Instance.GetOfferData().FirstOrDefault(offer => offer.PageName == pageName);
        }

        public override bool AllowToShow
        {
            get { return _offerData != null && NotificationBundleService.Instance.NotificationInfo.ShowNotification; }
        }

        /// <summary>
        /// Called when the window closes while this page shows.
        /// </summary>
        public virtual void BeforeHidingNotification()
        {
        }
    }
}
