namespace DevLib.Controls
{
    /// <summary>
    /// A control that adds to the carrier's install command line.
    /// </summary>
    public interface ICommandLine
    {
        string GetCarrierCommandLine();
    }
}

namespace DevLib.CustomControls
{
    /// <summary>
    /// A control that can decide whether the page's offer is accepted.
    /// </summary>
    public interface IOfferAcceptableControl
    {
        bool IsOfferAcceptControl { get; set; }

        bool IsOfferAccepted { get; }
    }
}
