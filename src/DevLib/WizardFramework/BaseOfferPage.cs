using System;
using System.Linq;
using DevLib.Model;
using DevLib.Service;

namespace DevLib.WizardFramework
{
    /// <summary>
    /// Base of a page that presents the offer whose PageName is the page's name.
    /// </summary>
    public class BaseOfferPage : WizardPageBase
    {
        protected OfferData _offerData;
        protected bool _skip;

        public event Action<string> ClientChanged;
        public event Action<string> PriceChanged;

        public BaseOfferPage(string pageName, IWizard wizard)
            : base(pageName, wizard)
        {
            _offerData = OfferService.Instance.GetOfferData().FirstOrDefault(offer => offer.PageName == pageName);
        }

        public override bool AllowToShow
        {
            get { return _offerData != null; }
        }

        public override void ShowPage()
        {
            base.ShowPage();

            if (!string.IsNullOrEmpty(_offerData?.Client))
            {
                ClientChanged?.Invoke(_offerData.Client);
            }

            if (!string.IsNullOrEmpty(_offerData?.Price))
            {
                PriceChanged?.Invoke(_offerData.Price);
            }
        }

        /// <summary>
        /// Declines the offer and moves on.
        /// </summary>
        public void SkipOffer()
        {
            _skip = true;
            GoNextPage();
        }
    }
}
