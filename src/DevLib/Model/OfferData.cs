namespace DevLib.Model
{
    /// <summary>
    /// An offer of the bundle config, and whether the user took it.
    /// </summary>
    public class OfferData
    {
        public string OfferId { get; set; }
        public string RatePredictId { get; set; }
        public string RegistryName { get; set; }
        public string URL { get; set; }
        public string CommandLine { get; set; }
        public string PageName { get; set; }
        public string Price { get; set; }
        public string Client { get; set; }
        public bool? IsAccepted { get; set; }
    }
}
