/*
 * Installs one bundled offer on a background delegate while a UI timer polls the shared
 * WebExtensions download counters, shows percent, bytes and speed, and advances the wizard once
 * progress reaches 100. Speed comes from a rolling queue of recent positive byte deltas. A
 * non-empty result string from the install counts as failure and is marshalled to the UI thread,
 * where Retry restarts the download and timer and Cancel aborts the wizard. WaitForCompletion lets
 * callers block until the install ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DevLib;
using DevLib.Controls;
using DevLib.WizardFramework;
using DevLib.Service;
using DevLib.Model;
using DevLib.Model.BundleConfig;
using Timer = System.Windows.Forms.Timer;
using DevLib.Utilities;


namespace WizardPages
{
  public class DownloadOfferPage : WizardPageBase, IWaitForCompletion
  {
    List<OfferInstallData> _offer = new List<OfferInstallData>(1);
    IAsyncResult _arOffer = null;
    Timer _timer;
    long _previousProgress = 0;
    DateTime _lastUpdateCalculated;
    readonly int _sampleSize;
    readonly TimeSpan _valueDelay;
    double _cachedSpeed;
    /// <summary>
    /// Each entry maps one timestamp to the bytes gained since the previous sample, and the queue
    /// is capped at _sampleSize.
    /// </summary>
    Queue<Dictionary<DateTime, long>> _changes = new Queue<Dictionary<DateTime, long>>();

    IContainer components;
    ProgressBar ProgressBar1;
    Label Line1;
    Label Line2;
    AnimationControl animationControl1;
    Label Line3;
    Label Percentage;
    Label BytesProgress;

    public DownloadOfferPage(String pageName, IWizard wizard) : base(pageName, wizard)
    {
      InitializeComponent();
      ProgressBar1.Value = 0;
      ProgressBar1.Minimum = 0;
      ProgressBar1.Maximum = 100;

      _lastUpdateCalculated = DateTime.Now;
      _sampleSize = 50;
      _valueDelay = TimeSpan.FromMilliseconds(10);
    }

    public override bool DisableCloseButton
    {
      get { return true; }
    }

    public virtual void BeforeStartingOfferDownload()
    {
      // Adds the offer at most once. On a retry _arOffer is already set, so the same list entry is
      // installed again and OfferShown is not reported twice.
      if ((base.BundleConfig.BundleInfo != null) && _offer.Count == 0 && _arOffer == null)
      {
        OfferInstallData offerInstallData = new OfferInstallData(BundleConfig.BundleInfo);
        _offer.Add(offerInstallData);
        EventService.OfferShown(offerInstallData.OfferId, 0, offerInstallData.RatePredictId);
      }
    }

    void _timer_Tick(object sender, EventArgs e)
    {
      // Starts at 100 so that, with no BundleInfo or URL, the first tick finishes the page at
      // once.
      int progressPercentage = 100;
      long totalBytesToReceive = 0L;
      Int64 bytesReceived = 0L;
      if (base.BundleConfig.BundleInfo != null && !String.IsNullOrEmpty(base.BundleConfig.BundleInfo.URL))
      {
        bytesReceived = DevLib.WebExtensions.DownloadBytesReceived;


        totalBytesToReceive = DevLib.WebExtensions.DownloadTotalBytesToReceive;

        progressPercentage = DevLib.WebExtensions.DownloadProgressPercentage;
      }

      this.SetProgress(bytesReceived);

      this.ProgressBar1.Value = Math.Min(progressPercentage, this.ProgressBar1.Maximum);
      this.Percentage.Text = string.Format("{0}%", ProgressBar1.Value);
      BytesProgress.Text = GetBytesString(bytesReceived) + " out of " + GetBytesString(totalBytesToReceive) + " @ " + GetBytesString(Convert.ToInt64(GetBytesPerSecond())) + "/s";
      // Stopping and unsubscribing the timer before queuing GoNextPage keeps later ticks from
      // advancing the wizard twice; BeginInvoke runs GoNextPage after this handler returns.
      if (progressPercentage == 100 && progressPercentage >= this.ProgressBar1.Maximum)
      {
        ProgressBar1.Style = ProgressBarStyle.Marquee;
        this._timer.Enabled = false;
        this._timer.Tick -= _timer_Tick;        
        BeginInvoke(new Action(base.GoNextPage));
      }
    }

    private void SetProgress(long bytesReceived)
    {
      var diff = bytesReceived - _previousProgress;

      // Zero or negative deltas, such as an unchanged counter or one that restarted, add no
      // sample. Example: readings of 1000 then 1500 enqueue 500.
      if (diff <= 0)
      {
        return;
      }

      _previousProgress = bytesReceived;

      _changes.Enqueue(new Dictionary<DateTime, long>
            {
                {DateTime.Now, diff}
            });

      while (_changes.Count > _sampleSize)
      {
        _changes.Dequeue();
      }
    }

    public string GetBytesString(long size)
    {
      double bytes = size;
      string[] sizes = { "", "K", "M", "G" };
      int order = 0;
      // Example: 1536 bytes becomes 1.5 with order 1; its integer part has one digit, so two
      // decimals are kept, giving "1.50 KB".
      while (bytes > 1024 && order < sizes.Length - 1)
      {
        order++;
        bytes = bytes / 1024;
      }

      // Possible to do rounding based on how many digits are int.
      int int_length = ((int)bytes).ToString().Length;
      int rem_length = 3 - int_length;

      if (rem_length < 0)
        rem_length = 0;

      return String.Format($"{{0:F{rem_length}}} {sizes[order]}B", bytes);
    }

    public double GetBytesPerSecond()
    {
      if (DateTime.Now >= _lastUpdateCalculated + _valueDelay)
      {
        _lastUpdateCalculated = DateTime.Now;
        _cachedSpeed = GetRateInternal();
      }
      return _cachedSpeed;
    }

    private double GetRateInternal()
    {
      if (_changes.Count == 0)
      {
        return 0;
      }

      // This is the span between the oldest and newest samples. With one sample it is zero, and
      // the division below gives infinity, which is turned into 0.
      TimeSpan diff = _changes.Last().Keys.FirstOrDefault() - _changes.First().Keys.FirstOrDefault();

      double bytesPerSecond = _changes.Sum(t => t.Values.FirstOrDefault()) / diff.TotalSeconds;

      if (Double.IsInfinity(bytesPerSecond) || Double.IsNaN(bytesPerSecond))
      {
        return 0;
      }

      return bytesPerSecond;
    }

    void StartOfferDownloadAsync()
    {
      if (base.BundleConfig.BundleInfo != null && !String.IsNullOrEmpty(base.BundleConfig.BundleInfo.URL))
      {
        BeforeStartingOfferDownload();
        if (_offer.Count == 1)
        {

          // Delegate BeginInvoke runs Install on a thread-pool thread and calls OnOfferInstalled
          // there when it ends; this form of BeginInvoke works only on .NET Framework.
          _arOffer = new Func<List<OfferInstallData>, BundleConfig, String>(OfferInstallationService.Instance.Install).BeginInvoke(_offer, base.BundleConfig, OnOfferInstalled, null);
        }
      }
    }

    public override void ShowPage()
    {
      base.ShowPage();

      StartOfferDownloadAsync();

      InitialProgressBar();

      this._timer = new Timer();
      this._timer.Interval = 100;
      this._timer.Start();
      this._timer.Tick += new EventHandler(_timer_Tick);
    }

    void OnOfferInstalled(IAsyncResult ar)
    {
      // Runs on the worker thread, so UI work is posted with BeginInvoke, and exceptions are
      // reported through EventService rather than lost on the pool thread.
      try
      {
        LogWriter.Info("OnOfferInstalled called");
        if (!String.IsNullOrEmpty(ar.GetFuncResult<List<OfferInstallData>, BundleConfig, String>()))
        {
          BeginInvoke(new Action(ShowErrorMessage));
        }
      }
      catch (Exception ex)
      {
        EventService.BundleInstallError(ex);
      }
    }

    void ShowErrorMessage()
    {
      // Cancel aborts the whole wizard. Retry falls through and starts the same offer again with a
      // fresh bar and a 10 ms timer.
      if (ShowErrorRetryMessage() == DialogResult.Cancel)
      {
        _wizard.DialogResult = DialogResult.Abort;
        _wizard.Close();
        return;
      }
      StartOfferDownloadAsync();

      InitialProgressBar();

      // The old timer may still be ticking below 100 percent.
      this._timer.Dispose();
      this._timer = new Timer();
      this._timer.Interval = 10;
      this._timer.Start();
      this._timer.Tick += new EventHandler(_timer_Tick);
    }

    DialogResult ShowErrorRetryMessage()
    {
      String strMessage = String.Format("An error occured during the installation of '{0}'", base.BundleConfig.BundleInfo.ProductName);
      String strTitle = "Offer Installation Error";
      return MessageBox.Show(this, strMessage, strTitle, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
    }

    void InitialProgressBar()
    {
      this.ProgressBar1.Style = ProgressBarStyle.Continuous;
      // Lowering Maximum to 0 clamps Value to 0 before the 0-100 range is restored.
      // _previousProgress is reset so a restarted download gives positive deltas again, while the
      // queued samples are kept.
      this.ProgressBar1.Maximum = 0;
      this._previousProgress = 0;
      this.ProgressBar1.Maximum = 100;
    }

    public override bool BeforeGoingNextPage()
    {
      return base.BeforeGoingNextPage();
    }

    public void WaitForCompletion()
    {
      // Blocks the caller until the install delegate finishes, and returns at once if no download
      // was ever started.
      if (_arOffer != null)
      {
        LogWriter.Info("Wait Install Offers");
        _arOffer.AsyncWaitHandle.WaitOne();
        LogWriter.Info("End Wait Install Offers");
      }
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
      this.ProgressBar1 = new ProgressBar();
      this.Line1 = new Label();
      this.Line2 = new Label();
      this.animationControl1 = new AnimationControl();
      this.Line3 = new Label();
      this.Percentage = new Label();
      this.BytesProgress = new Label();
      this.pnlHeader.SuspendLayout();
      this.pnlContent.SuspendLayout();
      this.pnlButtons.SuspendLayout();
      ((ISupportInitialize)(this.Icon)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlContent
      // 
      this.pnlContent.BackgroundImageLayout = ImageLayout.Stretch;
      this.pnlContent.Controls.Add(this.BytesProgress);
      this.pnlContent.Controls.Add(this.Percentage);
      this.pnlContent.Controls.Add(this.Line2);
      this.pnlContent.Controls.Add(this.Line1);
      this.pnlContent.Controls.Add(this.ProgressBar1);
      this.pnlContent.Controls.Add(this.animationControl1);
      // 
      // pnlButtons
      // 
      this.pnlButtons.Controls.Add(this.Line3);
      this.pnlButtons.Controls.SetChildIndex(this.Separator2, 0);
      this.pnlButtons.Controls.SetChildIndex(this.btnNext, 0);
      this.pnlButtons.Controls.SetChildIndex(this.btnCancel, 0);
      this.pnlButtons.Controls.SetChildIndex(this.btnFinish, 0);
      this.pnlButtons.Controls.SetChildIndex(this.btnPrevious, 0);
      this.pnlButtons.Controls.SetChildIndex(this.Line3, 0);
      // 
      // Header1
      // 
      this.Header1.Text = "Installing {0}";
      // 
      // btnNext
      // 
      this.btnNext.FlatAppearance.BorderSize = 0;
      this.btnNext.Visible = false;
      // 
      // btnCancel
      // 
      this.btnCancel.FlatAppearance.BorderSize = 0;
      this.btnCancel.Visible = true;
      // 
      // btnFinish
      // 
      this.btnFinish.FlatAppearance.BorderSize = 0;
      // 
      // btnPrevious
      // 
      this.btnPrevious.FlatAppearance.BorderSize = 0;
      this.btnPrevious.Visible = false;
      // 
      // ProgressBar1
      // 
      this.ProgressBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.ProgressBar1.Cursor = Cursors.Arrow;
      this.ProgressBar1.ForeColor = Color.FromArgb(60, 84, 105);
      this.ProgressBar1.Location = new Point(20, 125);
      this.ProgressBar1.Margin = new Padding(0);
      this.ProgressBar1.MarqueeAnimationSpeed = 6;
      this.ProgressBar1.Maximum = 130;
      this.ProgressBar1.Name = "ProgressBar1";
      this.ProgressBar1.Size = new Size(660, 30);
      this.ProgressBar1.Style = ProgressBarStyle.Continuous;
      this.ProgressBar1.TabIndex = 4;
      this.ProgressBar1.Value = 50;
      // 
      // Line1
      // 
      this.Line1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.Line1.BackColor = Color.Transparent;
      this.Line1.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.Line1.ForeColor = SystemColors.ControlText;
      this.Line1.Location = new Point(30, 25);
      this.Line1.Margin = new Padding(0);
      this.Line1.Name = "Line1";
      this.Line1.Size = new Size(990, 28);
      this.Line1.TabIndex = 5;
      this.Line1.Text = "Please wait while Setup installs {0} on your computer.";
      // 
      // Line2
      // 
      this.Line2.BackColor = Color.Transparent;
      this.Line2.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.Line2.Location = new Point(30, 228);
      this.Line2.Margin = new Padding(0);
      this.Line2.Name = "Line2";
      this.Line2.Size = new Size(990, 25);
      this.Line2.TabIndex = 6;
      this.Line2.Text = "Line2";
      this.Line2.Visible = false;
      // 
      // animationControl1
      // 
      this.animationControl1.AnimationTime = 50;
      this.animationControl1.BackColor = SystemColors.ButtonShadow;
      this.animationControl1.Location = new Point(27, 66);
      this.animationControl1.Name = "animationControl1";
      this.animationControl1.Size = new Size(270, 143);
      this.animationControl1.TabIndex = 7;
      this.animationControl1.Text = "animationControl1";
      this.animationControl1.ViewTime = 3000;
      this.animationControl1.Visible = false;
      // 
      // Line3
      // 
      this.Line3.BackColor = Color.Transparent;
      this.Line3.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.Line3.Location = new Point(242, 48);
      this.Line3.Margin = new Padding(0);
      this.Line3.Name = "Line3";
      this.Line3.Size = new Size(258, 25);
      this.Line3.TabIndex = 7;
      this.Line3.Text = "label1";
      this.Line3.Visible = false;
      // 
      // Percentage
      // 
      this.Percentage.BackColor = Color.Transparent;
      this.Percentage.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.Percentage.Location = new Point(600, 90);
      this.Percentage.Margin = new Padding(0);
      this.Percentage.Name = "Percentage";
      this.Percentage.Size = new Size(80, 30);
      this.Percentage.TabIndex = 6;
      this.Percentage.Text = "--%";
      this.Percentage.TextAlign = ContentAlignment.TopRight;
      this.Percentage.Visible = false;
      // 
      // BytesProgress
      // 
      this.BytesProgress.BackColor = Color.Transparent;
      this.BytesProgress.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.BytesProgress.Location = new Point(16, 164);
      this.BytesProgress.Margin = new Padding(0);
      this.BytesProgress.Name = "BytesProgress";
      this.BytesProgress.Size = new Size(552, 25);
      this.BytesProgress.TabIndex = 8;
      // 
      // DownloadOfferPage
      // 
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Name = "DownloadOfferPage";
      this.pnlHeader.ResumeLayout(false);
      this.pnlHeader.PerformLayout();
      this.pnlContent.ResumeLayout(false);
      this.pnlButtons.ResumeLayout(false);
      ((ISupportInitialize)(this.Icon)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
