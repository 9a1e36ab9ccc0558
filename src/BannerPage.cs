/*
 * Shows the closing wizard page after a carrier installation has started, and on Finish may launch
 * the carrier, open its thank-you URL and show the offer URL before handing control back to the
 * base page. The two check boxes decide the optional steps only while they are visible, and the
 * AlwaysLaunchCarrier and ForceThankYouPage properties override them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevLib.Controls;
using DevLib.WizardFramework;
using DevLib.Service;

namespace WizardPages
{
  public class BannerPage : BaseBannerOfferPage
  {
    private IContainer components;
    private Label Line1;
    private CheckBox CheckBox1;
    private Label Line2;
    private CheckBox chbShowThankYouPage;
    private BannerEx Banner1;

    public BannerPage(String pageName, IWizard wizard) : base(pageName, wizard)
    {
      InitializeComponent();
      // This only ever turns the banner on; when BannerOffer is false, the visibility set in the
      // designer stays.
      if (BundleConfig.BannerOffer)
      {
        Banner1.Visible = BundleConfig.BannerOffer;
      }
      if (chbShowThankYouPage.Visible)
      {
        chbShowThankYouPage.Visible = !ForceThankYouPage;
      }
    }

    /// <summary>
    /// The wizard skips this page unless a carrier service exists and its status is Started.
    /// </summary>
    public override bool AllowToShow
    {
      get
      {
        return (BundleConfig.CarrierService != null) && (BundleConfig.CarrierService.Status == InstallationStatus.Started);
      }
    }

    public bool AlwaysLaunchCarrier { get; set; }

    public bool ForceThankYouPage { get; set; }

    public override bool DisableCloseButton
    {
      get
      {
        return true;
      }
    }

    public string LaunchCarrierCommandLine { get; set; } = "";

    /// <summary>
    /// The launch and thank-you steps run before ShowOfferUrl, which runs on every Finish whatever
    /// the boxes say; the thank-you page also needs a non-empty URL.
    /// </summary>
    protected override bool OnFinishButtonClicked()
    {
      if (((CheckBox1.Checked && CheckBox1.Visible) || AlwaysLaunchCarrier))
      {
        BundleConfig.CarrierService?.LaunchCarrier(LaunchCarrierCommandLine);
      }

      if ((chbShowThankYouPage.Checked && chbShowThankYouPage.Visible) || ForceThankYouPage)
      {
        if (BundleConfig.CarrierService != null &&
            !String.IsNullOrEmpty(BundleConfig.CarrierService.ThankYouPageURL))
        {
          SystemService.ShowWebPage(BundleConfig.CarrierService.ThankYouPageURL);
        }
      }

      OfferService.Instance.ShowOfferUrl();

      return base.OnFinishButtonClicked();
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
      this.Line1 = new Label();
      this.CheckBox1 = new CheckBox();
      this.Line2 = new Label();
      this.chbShowThankYouPage = new CheckBox();
      this.Banner1 = new BannerEx();
      this.pnlHeader.SuspendLayout();
      this.pnlContent.SuspendLayout();
      this.pnlButtons.SuspendLayout();
      ((ISupportInitialize)(this.Icon)).BeginInit();
      ((ISupportInitialize)(this.Banner1)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlContent
      // 
      this.pnlContent.Controls.Add(this.Banner1);
      this.pnlContent.Controls.Add(this.Line2);
      this.pnlContent.Controls.Add(this.Line1);
      this.pnlContent.Controls.Add(this.chbShowThankYouPage);
      this.pnlContent.Controls.Add(this.CheckBox1);
      this.pnlContent.MinimumSize = new Size(0, 0);
      // 
      // Header1
      // 
      this.Header1.Text = "Thank you for installing {Resource ProductName}®";
      // 
      // btnNext
      // 
      this.btnNext.FlatAppearance.BorderSize = 0;
      this.btnNext.Visible = false;
      // 
      // btnCancel
      // 
      this.btnCancel.FlatAppearance.BorderSize = 0;
      // 
      // btnFinish
      // 
      this.btnFinish.FlatAppearance.BorderSize = 0;
      this.btnFinish.Visible = true;
      // 
      // btnPrevious
      // 
      this.btnPrevious.FlatAppearance.BorderSize = 0;
      this.btnPrevious.Visible = false;
      // 
      // Line1
      // 
      this.Line1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.Line1.BackColor = Color.Transparent;
      this.Line1.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.Line1.ForeColor = Color.FromArgb(76, 103, 120);
      this.Line1.Location = new Point(14, 16);
      this.Line1.Margin = new Padding(0);
      this.Line1.Name = "Line1";
      this.Line1.Size = new Size(666, 39);
      this.Line1.TabIndex = 4;
      this.Line1.Text = "Thank you for installing {Resource ProductName}®, the #1 torrent download client on desktop and mobile devices worldwide.";
      // 
      // CheckBox1
      // 
      this.CheckBox1.AutoSize = true;
      this.CheckBox1.BackColor = Color.Transparent;
      this.CheckBox1.Checked = true;
      this.CheckBox1.CheckState = CheckState.Checked;
      this.CheckBox1.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.CheckBox1.ForeColor = Color.FromArgb(76, 103, 120);
      this.CheckBox1.Location = new Point(14, 82);
      this.CheckBox1.Margin = new Padding(0);
      this.CheckBox1.Name = "CheckBox1";
      this.CheckBox1.Size = new Size(243, 23);
      this.CheckBox1.TabIndex = 5;
      this.CheckBox1.Text = "Launch {Resource ProductName}® ";
      this.CheckBox1.UseVisualStyleBackColor = true;
      // 
      // Line2
      // 
      this.Line2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.Line2.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.Line2.ForeColor = Color.FromArgb(76, 103, 120);
      this.Line2.Location = new Point(14, 58);
      this.Line2.Margin = new Padding(0);
      this.Line2.Name = "Line2";
      this.Line2.Size = new Size(633, 19);
      this.Line2.TabIndex = 6;
      this.Line2.Text = "Version {Resource SoftwareVersion} by {Resource CompanyName}";
      // 
      // chbShowThankYouPage
      // 
      this.chbShowThankYouPage.AutoSize = true;
      this.chbShowThankYouPage.BackColor = Color.Transparent;
      this.chbShowThankYouPage.Checked = true;
      this.chbShowThankYouPage.CheckState = CheckState.Checked;
      this.chbShowThankYouPage.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.chbShowThankYouPage.ForeColor = Color.FromArgb(76, 103, 120);
      this.chbShowThankYouPage.Location = new Point(14, 105);
      this.chbShowThankYouPage.Margin = new Padding(0);
      this.chbShowThankYouPage.Name = "chbShowThankYouPage";
      this.chbShowThankYouPage.Size = new Size(159, 23);
      this.chbShowThankYouPage.TabIndex = 5;
      this.chbShowThankYouPage.Text = "Show ThankYou page";
      this.chbShowThankYouPage.UseVisualStyleBackColor = true;
      this.chbShowThankYouPage.Visible = false;
      // 
      // Banner1
      // 
      this.Banner1.BorderColor = Color.Blue;
      this.Banner1.CampaignId = null;
      this.Banner1.Icon = null;
      this.Banner1.Link = null;
      this.Banner1.Location = new Point(76, 169);
      this.Banner1.Name = "Banner1";
      this.Banner1.Size = new Size(544, 102);
      this.Banner1.SizeMode = PictureBoxSizeMode.StretchImage;
      this.Banner1.TabIndex = 7;
      this.Banner1.TabStop = false;
      this.Banner1.TemplateName = null;
      // 
      // BannerPage
      // 
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Name = "BannerPage";
      this.pnlHeader.ResumeLayout(false);
      this.pnlHeader.PerformLayout();
      this.pnlContent.ResumeLayout(false);
      this.pnlContent.PerformLayout();
      this.pnlButtons.ResumeLayout(false);
      ((ISupportInitialize)(this.Icon)).EndInit();
      ((ISupportInitialize)(this.Banner1)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
