using System.Windows.Forms;
using DevLib.CustomControls;

namespace DevLib.Controls
{
    /// <summary>
    /// A check box that gives a command line for each state and may decide the offer's acceptance.
    /// </summary>
    public class CheckBoxEx : CheckBox, ICommandLine, IOfferAcceptableControl
    {
        public string CheckedCommandLine { get; set; }

        public string UncheckedCommandLine { get; set; }

        public bool IsOfferAcceptControl { get; set; }

        public bool IsOfferAccepted
        {
            get { return Checked; }
        }

        public string GetCarrierCommandLine()
        {
            return Checked ? CheckedCommandLine : UncheckedCommandLine;
        }
    }
}
