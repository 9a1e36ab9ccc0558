using System.Collections.Generic;
using System.Windows.Forms;

namespace DevLib.WizardFramework
{
    /// <summary>
    /// The window that hosts the wizard pages, as the pages see it.
    /// </summary>
    public interface IWizard
    {
        DialogResult DialogResult { get; set; }

        /// <summary>
        /// Every page of the wizard, in order.
        /// </summary>
        List<WizardPageBase> WizardPages { get; }

        void Close();

        void Hide();

        /// <summary>
        /// Shows the next page that may show; past the last page the wizard closes with OK.
        /// </summary>
        void ShowNextPage();

        void ShowPreviousPage();
    }
}
