using System.Collections.Generic;
using System.Linq;
using DevLib.Model;
using DevLib.Service;

namespace DevLib.Logic
{
    public class OfferSelectionLogic
    {
        /// <summary>
        /// Install data of the offers that the user accepted.
        /// </summary>
        public List<OfferInstallData> GetOffersInstallData()
        {
            return OfferService.Instance.GetOfferData()
                .Where(offer => offer.IsAccepted == true)
                .Select(offer => new OfferInstallData(offer))
                .ToList();
        }
    }
}
