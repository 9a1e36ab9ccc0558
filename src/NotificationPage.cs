/*
 * Shows a bundle offer as a wizard notification page with a close button and a settings popup, and
 * saves notification state after each user action. Showing the page stamps the shared
 * notificationInfo with the current bundle and time. Next marks the offer accepted, Close records
 * a decline and closes the wizard, and the settings popup can turn notifications off. Offer data
 * is saved only for page-type bundles, while the notification info file is saved on each of these
 * paths.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevLib.Controls;
using DevLib.Model;
using DevLib.Model.OfferService;
using DevLib.Service;

namespace WizardPages
{
    public class NotificationPage : DevLib.WizardFramework.BaseNotificationOfferPage
    {
        private bool _doNotShowThisAgain;
        private PopupControl _popup;
        private DevLib.WizardFramework.TaskBarNotificationSettingsForm _settingsForm;

        /// <summary>
        /// Taken from the service singleton when the page is created; ShowPage and Popup_Closing
        /// change it before SaveNotificationInfoFile writes it out.
        /// </summary>
        NotificationData notificationInfo =
            DevLib.Service.NotificationBundleService.Instance.NotificationInfo;

        public NotificationPage(string pageName, DevLib.WizardFramework.IWizard wizard)
            : base(pageName, wizard)
        {
            InitializeComponent();
        }

        public override bool BeforeGoingNextPage()
        {
            // The offer is marked accepted only when offer data exists and AllowToShow is true,
            // but the info file is saved either way before the base class moves on.
            if (_offerData != null && AllowToShow)
            {
                _offerData.IsAccepted = true;
                UpdateOffersInfo();
            }

            DevLib.Service.NotificationBundleService.Instance.SaveNotificationInfoFile();
            return base.BeforeGoingNextPage();
        }

        public override void ShowPage()
        {
            notificationInfo.LastShownBundle = BundleConfig.BundleId;
            notificationInfo.LastShown = DateTime.Now;
            UpdateOffersInfo();
            base.ShowPage();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FindForm().LocationChanged += Form_LocationChanged;
        }

        /// <summary>
        /// The popup sits at fixed screen coordinates taken from the settings button, so it is
        /// hidden when the host form moves.
        /// </summary>
        private void Form_LocationChanged(object sender, EventArgs e)
        {
            _popup?.Hide();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            UpdateOffersInfo();
            DevLib.Service.EventService.OfferDeclined(_offerData.OfferId);
            DevLib.Service.NotificationBundleService.Instance.SaveNotificationInfoFile();
            _wizard.Close();
        }

        private void SettingsButton_Click(object sender, EventArgs e)
        {
            Point buttonLoc = SettingsButton.PointToScreen(new Point(0, SettingsButton.Height));
            _popup = new PopupControl();
            // The settings form is built once and reused, so its checkbox state carries over
            // between openings, while a new popup is made on each click.
            if (_settingsForm == null)
            {
                _settingsForm = new DevLib.WizardFramework.TaskBarNotificationSettingsForm
                {
                    BackColor = BackColor, DoNotShowThisAgain = _doNotShowThisAgain
                };
            }

            _popup.Closing += Popup_Closing;
            // Right-aligns the popup with the button and places it just below it: with the button
            // at screen X 1000, width 32, and a form width of 200, the left edge is 1000 - 200 +
            // 32 = 832.
            _popup.Show(_settingsForm, buttonLoc.X - _settingsForm.Width + SettingsButton.Width,
                buttonLoc.Y, _settingsForm.Width, _settingsForm.Height, PopupResizeMode.None);
            // Stays disabled until Popup_Closing enables it again, so only one popup is open at a
            // time.
            SettingsButton.Enabled = false;

            UpdateOffersInfo();
            DevLib.Service.NotificationBundleService.Instance.SaveNotificationInfoFile();
        }

        private void Popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            _doNotShowThisAgain = _settingsForm.DoNotShowThisAgain;
            EventService.BundleDoNotShow(_doNotShowThisAgain);
            // Only turns notifications off; clearing the checkbox later does not set
            // ShowNotification back to true.
            if (_doNotShowThisAgain)
            {
                notificationInfo.ShowNotification = !_doNotShowThisAgain;
            }

            SettingsButton.Enabled = true;
            _popup = null;
            DevLib.Service.NotificationBundleService.Instance.SaveNotificationInfoFile();
        }

        private void UpdateOffersInfo()
        {
            // Other bundle types never save offer data here.
            if (BundleConfig.BundleType == BundleTypeEnum.Page)
            {
                DevLib.Service.NotificationBundleService.Instance.SaveOffer(_offerData);
            }
        }

        public override void BeforeHidingNotification()
        {
            DevLib.Service.EventService.OfferHidden(_offerData.OfferId);
            base.BeforeHidingNotification();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CloseButton = new IconButton();
            SettingsButton = new IconButton();
            pnlHeader.SuspendLayout();
            pnlButtons.SuspendLayout();
            ((ISupportInitialize)Icon).BeginInit();
            SuspendLayout();
            // 
            // pnlHeader
            // 
            pnlHeader.BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            pnlHeader.Controls.Add(CloseButton);
            pnlHeader.Controls.Add(SettingsButton);
            pnlHeader.Size = new System.Drawing.Size(300, 40);
            pnlHeader.Controls.SetChildIndex(Header1, 0);
            pnlHeader.Controls.SetChildIndex(Header2, 0);
            pnlHeader.Controls.SetChildIndex(Icon, 0);
            pnlHeader.Controls.SetChildIndex(Separator1, 0);
            pnlHeader.Controls.SetChildIndex(SettingsButton, 0);
            pnlHeader.Controls.SetChildIndex(CloseButton, 0);
            // 
            // pnlContent
            // 
            pnlContent.BackColor = System.Drawing.Color.White;
            pnlContent.Location = new System.Drawing.Point(0, 40);
            pnlContent.Margin = new Padding(3, 4, 3, 4);
            pnlContent.MinimumSize = new System.Drawing.Size(0, 0);
            pnlContent.Size = new System.Drawing.Size(300, 270);
            // 
            // pnlButtons
            // 
            pnlButtons.BackColor = System.Drawing.Color.White;
            pnlButtons.Location = new System.Drawing.Point(0, 310);
            pnlButtons.Size = new System.Drawing.Size(300, 140);
            // 
            // Header2
            // 
            Header2.Size = new System.Drawing.Size(0, 21);
            // 
            // Header1
            // 
            Header1.AutoSize = true;
            Header1.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            Header1.Location = new System.Drawing.Point(44, 12);
            Header1.Size = new System.Drawing.Size(61, 19);
            // 
            // btnNext
            // 
            btnNext.FlatAppearance.BorderSize = 0;
            btnNext.Location = new System.Drawing.Point(-3456, 20);
            btnNext.Margin = new Padding(1, 2, 1, 2);
            // 
            // btnCancel
            // 
            btnCancel.Enabled = false;
            btnCancel.FlatAppearance.BorderSize = 0;
            // 
            // btnFinish
            // 
            btnFinish.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            btnFinish.Enabled = false;
            btnFinish.FlatAppearance.BorderSize = 0;
            btnFinish.Location = new System.Drawing.Point(160, 20);
            btnFinish.Margin = new Padding(3, 4, 3, 4);
            // 
            // btnPrevious
            // 
            btnPrevious.Enabled = false;
            btnPrevious.FlatAppearance.BorderSize = 0;
            btnPrevious.Visible = false;
            // 
            // Icon
            // 
            Icon.Location = new System.Drawing.Point(-3366, 10);
            Icon.Size = new System.Drawing.Size(24, 24);
            // 
            // Separator1
            // 
            Separator1.Margin = new Padding(2, 0, 2, 0);
            Separator1.Size = new System.Drawing.Size(0, 2);
            // 
            // Separator2
            // 
            Separator2.Location = new System.Drawing.Point(0, 30);
            Separator2.Margin = new Padding(4, 0, 4, 0);
            Separator2.Size = new System.Drawing.Size(0, 2);
            // 
            // CloseButton
            // 
            CloseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            CloseButton.BackColor = System.Drawing.Color.Transparent;
            CloseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CloseButton.Icon = IconChar.Star;
            CloseButton.IconColor = System.Drawing.SystemColors.ControlText;
            CloseButton.IconSize = 24;
            CloseButton.Location = new System.Drawing.Point(265, 5);
            CloseButton.MouseOverIconBrush = null;
            CloseButton.MouseOverIconColor = System.Drawing.Color.Empty;
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new System.Drawing.Size(32, 32);
            CloseButton.TabIndex = 4;
            CloseButton.UseVisualStyleBackColor = false;
            CloseButton.Click += CloseButton_Click;
            //
            // SettingsButton
            //
            SettingsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            SettingsButton.BackColor = System.Drawing.Color.Transparent;
            SettingsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            SettingsButton.Icon = IconChar.Star;
            SettingsButton.IconColor = System.Drawing.SystemColors.ControlText;
            SettingsButton.IconSize = 24;
            SettingsButton.Location = new System.Drawing.Point(230, 5);
            SettingsButton.MouseOverIconBrush = null;
            SettingsButton.MouseOverIconColor = System.Drawing.Color.Empty;
            SettingsButton.Name = "SettingsButton";
            SettingsButton.Size = new System.Drawing.Size(32, 32);
            SettingsButton.TabIndex = 5;
            SettingsButton.UseVisualStyleBackColor = false;
            SettingsButton.Click += SettingsButton_Click;
            //
            // NotificationPage
            //
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Name = "NotificationPage";
            Size = new System.Drawing.Size(300, 450);
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            pnlButtons.ResumeLayout(false);
            ((ISupportInitialize)Icon).EndInit();
            ResumeLayout(false);

        }

        private IconButton SettingsButton;
        private IconButton CloseButton;
        private System.ComponentModel.IContainer components;
    }
}
