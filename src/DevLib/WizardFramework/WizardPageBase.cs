using System.Drawing;
using System.Windows.Forms;
using DevLib.Model.BundleConfig;
using DevLib.Service;

namespace DevLib.WizardFramework
{
    /// <summary>
    /// Base of every wizard page: a header, the page's content and a row of buttons.
    /// </summary>
    public class WizardPageBase : UserControl
    {
        protected IWizard _wizard;

        protected Panel pnlHeader;
        protected Label Header1;
        protected Label Header2;
        protected PictureBox Icon;
        protected Label Separator1;
        protected Panel pnlContent;
        protected Panel pnlButtons;
        protected Label Separator2;
        protected Button btnPrevious;
        protected Button btnNext;
        protected Button btnCancel;
        protected Button btnFinish;
        protected Button btnOpenFolder;

        public WizardPageBase(string pageName, IWizard wizard)
        {
            PageName = pageName;
            _wizard = wizard;
            InitializeComponent();
        }

        public string PageName { get; }

        public BundleConfig BundleConfig
        {
            get { return BundleConfig.Current; }
        }

        /// <summary>
        /// False when the wizard runs the page; true when it is built without a wizard, as a designer does.
        /// </summary>
        public bool IsDisplayingOnEditor
        {
            get { return _wizard == null; }
        }

        public virtual bool AllowToShow
        {
            get { return true; }
        }

        public virtual bool DisableCloseButton
        {
            get { return false; }
        }

        /// <summary>
        /// Called by the wizard each time the page is shown; replaces each {Resource Name} in the page's texts.
        /// </summary>
        public virtual void ShowPage()
        {
            ReplaceResources(this);
        }

        public virtual bool BeforeGoingNextPage()
        {
            return true;
        }

        public virtual bool OnbtnNextClick()
        {
            return true;
        }

        protected virtual bool OnFinishButtonClicked()
        {
            CloseWizardPage();
            return true;
        }

        public void GoNextPage()
        {
            if (BeforeGoingNextPage())
            {
                _wizard.ShowNextPage();
            }
        }

        public void HideForm()
        {
            _wizard.Hide();
        }

        public void CloseWizardPage()
        {
            _wizard.DialogResult = DialogResult.OK;
            _wizard.Close();
        }

        private static void ReplaceResources(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child.Text.Contains("{Resource "))
                {
                    child.Text = ResourceManager.FindStaticResourceAndReplace(child.Text);
                }
                ReplaceResources(child);
            }
        }

        private void InitializeComponent()
        {
            pnlHeader = new Panel { Name = "pnlHeader", Dock = DockStyle.Top, Size = new Size(700, 60), BackColor = Color.White };
            Header1 = new Label { Name = "Header1", Location = new Point(20, 10), AutoSize = true, Font = new Font("Segoe UI", 11F, FontStyle.Bold) };
            Header2 = new Label { Name = "Header2", Location = new Point(20, 34), AutoSize = true, Font = new Font("Segoe UI", 9F) };
            Icon = new PictureBox { Name = "Icon", Location = new Point(640, 10), Size = new Size(40, 40), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            Separator1 = new Label { Name = "Separator1", Dock = DockStyle.Bottom, Height = 2, BorderStyle = BorderStyle.Fixed3D };
            pnlContent = new Panel { Name = "pnlContent", Dock = DockStyle.Fill };
            pnlButtons = new Panel { Name = "pnlButtons", Dock = DockStyle.Bottom, Size = new Size(700, 60) };
            Separator2 = new Label { Name = "Separator2", Dock = DockStyle.Top, Height = 2, BorderStyle = BorderStyle.Fixed3D };
            btnOpenFolder = NewButton("btnOpenFolder", "Open folder", 20, AnchorStyles.Top | AnchorStyles.Left);
            btnPrevious = NewButton("btnPrevious", "< &Back", 360, AnchorStyles.Top | AnchorStyles.Right);
            btnNext = NewButton("btnNext", "&Next >", 470, AnchorStyles.Top | AnchorStyles.Right);
            btnFinish = NewButton("btnFinish", "&Finish", 470, AnchorStyles.Top | AnchorStyles.Right);
            btnCancel = NewButton("btnCancel", "&Cancel", 580, AnchorStyles.Top | AnchorStyles.Right);
            btnOpenFolder.Visible = false;
            btnFinish.Visible = false;

            btnNext.Click += (sender, e) =>
            {
                if (OnbtnNextClick())
                {
                    GoNextPage();
                }
            };
            btnPrevious.Click += (sender, e) => _wizard.ShowPreviousPage();
            btnCancel.Click += (sender, e) =>
            {
                _wizard.DialogResult = DialogResult.Cancel;
                _wizard.Close();
            };
            btnFinish.Click += (sender, e) => OnFinishButtonClicked();

            pnlHeader.Controls.AddRange(new Control[] { Header1, Header2, Icon, Separator1 });
            pnlButtons.Controls.AddRange(new Control[] { Separator2, btnOpenFolder, btnPrevious, btnNext, btnFinish, btnCancel });
            Controls.Add(pnlContent);
            Controls.Add(pnlButtons);
            Controls.Add(pnlHeader);
            Size = new Size(700, 420);
            BackColor = Color.White;
        }

        private static Button NewButton(string name, string text, int x, AnchorStyles anchor)
        {
            return new Button { Name = name, Text = text, Location = new Point(x, 16), Size = new Size(100, 30), Anchor = anchor };
        }
    }
}
