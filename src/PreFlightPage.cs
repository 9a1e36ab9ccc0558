using System.Windows.Forms;
using DevLib.WizardFramework;
using DevLib.Service;
using DevLib.Exceptions;

namespace WizardPages
{
    /// <summary>
    /// Wizard page that shows the results of the pre-installation checks.
    /// </summary>
    public partial class PreFlightPage : WizardPageBase
    {
        private PreFlightCheck _preflightCheck;

        /// <summary>
        /// Initializes a new instance of the <see cref="PreFlightPage"/> class.
        /// </summary>
        /// <param name="wizard">The wizard.</param>
        public PreFlightPage(IWizard wizard)
            : base("PreFlight", wizard)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes the display.
        /// </summary>
        public PreFlightCheck PreFlightCheck
        {
            set
            {
                _preflightCheck = value;
                UpdateStatus();
                // The value must not be null. The message is refreshed before the buttons change,
                // so the user sees why only Close remains.
                if (_preflightCheck.CarrierIsAlreadyInstalled)
                {
                    // When the software is already installed, Close is the only way out. Retry and
                    // Cancel are hidden.
                    this.btnCancel.Visible = false;
                    this.btnFinish.Visible = true;
                    this.btnNext.Visible = false;
                    this.btnFinish.Text = "CLOSE";
                }
            }
        }

        /// <summary>
        /// Updates the status.
        /// </summary>
        private void UpdateStatus()
        {
            this.Line1.Text = _preflightCheck.CreateDisplayMessage();
        }

        /// <summary>
        /// Validates selection made in this wizard page on Next button click
        /// returns true is validation passed, else false
        /// </summary>
        public override bool BeforeGoingNextPage()
        {
            // A failed check keeps the user on this page with a refreshed message. Because Next is
            // labelled Retry, each click runs the validation again.
            if (_preflightCheck.Validate() == false)
            {
                UpdateStatus();
                return false;// This cancels going to the next page
            }
            return base.BeforeGoingNextPage();
        }
    }
}
