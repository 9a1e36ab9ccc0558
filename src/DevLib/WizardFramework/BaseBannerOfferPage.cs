namespace DevLib.WizardFramework
{
    /// <summary>
    /// Base of the page that closes the setup flow with a banner.
    /// </summary>
    public class BaseBannerOfferPage : WizardPageBase
    {
        public BaseBannerOfferPage(string pageName, IWizard wizard)
            : base(pageName, wizard)
        {
        }
    }
}
