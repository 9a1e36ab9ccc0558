using System.Drawing;
using System.Windows.Forms;

namespace DevLib.WizardFramework
{
    /// <summary>
    /// The notification's settings, shown in a popup under its settings button.
    /// </summary>
    public class TaskBarNotificationSettingsForm : UserControl
    {
        private readonly CheckBox _doNotShowThisAgain;

        public TaskBarNotificationSettingsForm()
        {
            _doNotShowThisAgain = new CheckBox
            {
                Name = "DoNotShowThisAgain",
                Text = "Do not show this again",
                Font = new Font("Segoe UI", 9F),
                Location = new Point(8, 8),
                AutoSize = true
            };
            Controls.Add(_doNotShowThisAgain);
            Size = new Size(200, 40);
        }

        public bool DoNotShowThisAgain
        {
            get { return _doNotShowThisAgain.Checked; }
            set { _doNotShowThisAgain.Checked = value; }
        }
    }
}
