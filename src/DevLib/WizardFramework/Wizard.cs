using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevLib.Model.BundleConfig;
using DevLib.Service;
using Newtonsoft.Json.Linq;
using WizardPages;

namespace DevLib.WizardFramework
{
    /// <summary>
    /// The wizard window: builds the pages that the bundle config names and shows them one at a time.
    /// </summary>
    public class Wizard : Form, IWizard
    {
        private int _index = -1;
        private WizardPageBase _current;

        public Wizard(BundleConfig config)
        {
            Text = config.AppName;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            WizardPages = new List<WizardPageBase>();

            foreach (PageConfig pageConfig in config.Pages)
            {
                Type type = typeof(PreFlightPage).Assembly.GetType("WizardPages." + pageConfig.Type, true);
                var page = (WizardPageBase)Activator.CreateInstance(type, pageConfig.Name, this);
                Apply(page, pageConfig.Properties);
                foreach (KeyValuePair<string, Dictionary<string, JToken>> control in pageConfig.Controls)
                {
                    foreach (Control found in page.Controls.Find(control.Key, true))
                    {
                        Apply(found, control.Value);
                    }
                }
                WizardPages.Add(page);
            }

            var preFlightCheck = new PreFlightCheck(config);
            if (!preFlightCheck.Validate())
            {
                WizardPages.Insert(0, new PreFlightPage(this) { PreFlightCheck = preFlightCheck });
            }
            ClientSize = WizardPages.Count > 0 ? WizardPages[0].Size : ClientSize;
        }

        public List<WizardPageBase> WizardPages { get; }

        public WizardPageBase CurrentPage
        {
            get { return _current; }
        }

        public void ShowNextPage()
        {
            ShowPage(1);
        }

        public void ShowPreviousPage()
        {
            ShowPage(-1);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ShowNextPage();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            (_current as BaseNotificationOfferPage)?.BeforeHidingNotification();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Moves by step to the nearest page that may show. A notification page that may not show ends the
        /// wizard, as the pages after it carry on from its offer.
        /// </summary>
        private void ShowPage(int step)
        {
            int index = _index + step;
            while (index >= 0 && index < WizardPages.Count && !WizardPages[index].AllowToShow)
            {
                if (WizardPages[index] is BaseNotificationOfferPage)
                {
                    index = WizardPages.Count;
                    break;
                }
                index += step;
            }

            if (index < 0)
            {
                return;
            }

            if (index >= WizardPages.Count)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            if (_current != null)
            {
                Controls.Remove(_current);
            }
            _index = index;
            _current = WizardPages[index];
            ClientSize = _current.Size;
            _current.Dock = DockStyle.Fill;
            Controls.Add(_current);
            ControlBox = !_current.DisableCloseButton;
            _current.ShowPage();
        }

        private static void Apply(object target, Dictionary<string, JToken> values)
        {
            foreach (KeyValuePair<string, JToken> value in values)
            {
                var property = target.GetType().GetProperty(value.Key);
                property.SetValue(target, value.Value.ToObject(property.PropertyType));
            }
        }
    }
}
